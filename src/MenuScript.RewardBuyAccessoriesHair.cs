/*
 * Draws the menu's modal reward and purchase-confirmation boxes, plus the scrolling pickers for
 * accessory slots and hair cuts, using Unity's immediate-mode GUI. The GUI calls only work inside
 * an OnGUI pass, so each method redraws its widgets every pass and keeps its state in fields such
 * as ShowReward, ShowBuy, UpgradeLine and CurrentShownItem. The hair-cut picker sets
 * AboutToBuyPrice and ShowBuy, and ShowBuyBox later reads that same pair. On "Yes", ShowBuyBox
 * charges the price to the current character's saved data and records what was bought. It then
 * saves through CustomizationScript.SaveAppearance or the SaveTempData coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UnityEngine.Advertisements;

public partial class MenuScript : MonoBehaviour {

	/// <summary>
	/// Picks its text and buttons from the ShowReward code: 999 offers a rewarded ad, 4 offers a
	/// test of a map, 5 grants a skill point, 6 grants a clothing item, and any other value shows a
	/// coin amount taken from RewardInfoInt.
	/// </summary>
	public virtual void ShowRewardBox(){
		GUI.enabled=true;
		// The grey overlay covers the whole screen, so the box on top stands out as modal.
		GUI.DrawTexture(new Rect(0,0,_ScreenWidth,_ScreenHeight),GUIScript.Singleton.GrayOverlay);
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.025f);
		GUI.Box(new Rect(_ScreenWidth*0.35f,_ScreenHeight*0.3f,_ScreenWidth*0.3f,_ScreenHeight*0.5f),NothingString);
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.035f);
		string RewardText="Congratulations!";
		if(ShowReward==999){RewardText="Rewarded Ad";}
		GUI.Label(new Rect(_ScreenWidth*0.35f,_ScreenHeight*0.32f,_ScreenWidth*0.3f,_ScreenHeight*0.41f),RewardText);
		
		string RewardText2="You won <color=#F4ED07FF>"+RewardInfoInt+"</color> coins!";
		if(ShowReward==999){RewardText2="Do you want to watch an ad to win a <color=#F4ED07FF>price</color>?";}
		if(ShowReward==4){RewardText2="You won a test of the <color=#F4ED07FF>next map</color>! Would you like to try it now?";}
		// RewardInfoInt chooses the skill name, and any value outside 1 to 4 falls back to "Jump".
		// For example, 3 shows "Speed" and 0 shows "Jump".
		if(ShowReward==5){ string NewSkill="Jump";
			if(RewardInfoInt==1){NewSkill="Air";}
			if(RewardInfoInt==2){NewSkill="Spin";}
			if(RewardInfoInt==3){NewSkill="Speed";}
			if(RewardInfoInt==4){NewSkill="Balance";}
			RewardText2="You won 1 <color=#F4ED07FF>skill point</color> to <color=#F4ED07FF>"+NewSkill+"</color>!";}
		if(ShowReward==6){
			// RewardInfoInt is used as the clothes place and RewardInfoInt2 as the kind within it.
			// The same pair is passed to RewardClothing when the player accepts.
			string ClothesName=GetComponent<CustomizationScript>().AllAppearanceGender[Gender].ClothesPlaces[RewardInfoInt].ClothesKinds[RewardInfoInt2].Name;
			RewardText2="You won a free customizable <color=#F4ED07FF>"+ClothesName+"</color>! Would you like to get it now?";
			}
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin6,0.025f);
		// GUI.skin is shared by every later GUI call, so the label alignment is saved here and
		// restored right after drawing. Without the restore, later labels would stay centred.
		TextAnchor TempAnchor=GUI.skin.label.alignment;
		GUI.skin.label.alignment=TextAnchor.MiddleCenter;
		GUI.Label(new Rect(_ScreenWidth*0.37f,_ScreenHeight*0.38f,_ScreenWidth*0.26f,_ScreenHeight*0.32f),RewardText2);
		GUI.skin.label.alignment=TempAnchor;
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
		
		// Codes 4, 6 and 999 ask a question and need Yes/No buttons. All other codes only
		// acknowledge the reward with a single Accept button.
		if(ShowReward!=4 && ShowReward!=6 && ShowReward!=999){
		if(GUI.Button(new Rect(_ScreenWidth*0.405f,_ScreenHeight*0.69f,_ScreenWidth*0.19f,_ScreenHeight*0.08f),"Accept")){
			// Setting ShowReward to -1 is how every dismissal path in this box ends.
			ShowReward=-1;
			}
		}else{
			if(GUI.Button(new Rect(_ScreenWidth*0.365f,_ScreenHeight*0.69f,_ScreenWidth*0.13f,_ScreenHeight*0.08f),"Yes")){
				if(ShowReward==4){
					ShowReward=-1;
					CurrentGameMode=0;
					// CurrentGameMode is reset to 0 before the map at index RewardInfoInt is
					// loaded.
					LoadMap(RewardInfoInt,0);
					}
				if(ShowReward==6){
					ShowReward=-1;
					// FreeClothingReward is raised before RewardClothing is called with the
					// place/kind pair shown in the text.
					FreeClothingReward=true;
					RewardClothing(RewardInfoInt,RewardInfoInt2);
					}
				// This path leaves ShowReward unchanged. It sets RewardedAdKind to 0 and then
				// calls ShowRewardedAd.
				if(ShowReward==999){
					RewardedAdKind=0;
					ShowRewardedAd();
					}
				}
			if(GUI.Button(new Rect(_ScreenWidth*0.505f,_ScreenHeight*0.69f,_ScreenWidth*0.13f,_ScreenHeight*0.08f),"No")){
				ShowReward=-1;
				}
			}
		}

	/// <summary>
	/// Interprets ShowBuy as a code. 1–4, 10, 11, 20, 220 and 1900 are purchases to confirm, 898
	/// and 899 show a purchase result with ErrorMessage, and 997–999 show connection, skipped-video
	/// and generic errors. The if/else chain is ordered, so the first matching check wins.
	/// </summary>
	public virtual void ShowBuyBox(){
		GUI.enabled=true;
		GUI.DrawTexture(new Rect(0,0,_ScreenWidth,_ScreenHeight),GUIScript.Singleton.GrayOverlay);
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.025f);
		GUI.Box(new Rect(_ScreenWidth*0.28f,_ScreenHeight*0.3f,_ScreenWidth*0.44f,_ScreenHeight*0.5f),NothingString);
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
		if(GUI.Button(new Rect(_ScreenWidth*0.69f,_ScreenHeight*0.27f,_ScreenHeight*0.09f,_ScreenHeight*0.09f),GUIScript.Singleton.BlackClose,GUIStyle.none)){
			// The close button clears ShowBuy to 0 from any state, including error and result
			// screens.
			ShowBuy=0;
			}
		
		if(ShowBuy==11 && !SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtMaps[ShownMap-1] && ShownMap!=1){ //buy a map before you can buy next map;
			CantBuyBox("Cant buy","You need to buy the <color=#F4ED07FF>previous map</color> before you can buy this");
		}else
		if(ShowBuy==11 && SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money<AboutToBuyPrice){
					CalculateMissingMoney(AboutToBuyPrice);
					CantBuyBox("Not Enough Coins","You do not have enough <color=#F4ED07FF>coins</color> to buy this map. Buy <color=#F4ED07FF>coins</color> with IAP, or watch a rewarded video ad to get 60 <color=#F4ED07FF>coins</color>.");
				}else
		if(ShowBuy==1900 && !SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtMaps[19] && SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money<AboutToBuyPrice){
					CalculateMissingMoney(AboutToBuyPrice);
					CantBuyBox("Not Enough Coins","Access to custom maps costs <color=#F4ED07FF>"+AboutToBuyPrice.ToString("n0")+" coins</color>. Buy <color=#F4ED07FF>coins</color> with IAP, or watch a rewarded video ad to get 60 <color=#F4ED07FF>coins</color>.");
				}else
		if(ShowBuy==997){
					CantBuyBox("No Connection","Can not connect to the store. Make sure you are connected to the internet, and try again");
				}else
		if(ShowBuy==998){
					CantBuyBox("Video Skipped","You have to watch the entire video to get your reward.");
				}else
		if(ShowBuy==999){
					CantBuyBox("Error","Something went wrong. Make sure you are connected to the internet and try again.");
				}else
		if(ShowBuy<898 && SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money<AboutToBuyPrice){
					CalculateMissingMoney(AboutToBuyPrice);
					CantBuyBox("Not Enough Coins","You do not have enough <color=#F4ED07FF>coins</color> to buy this yet. Buy <color=#F4ED07FF>coins</color> with IAP, or watch a rewarded video ad to get 60 <color=#F4ED07FF>coins</color>.");
				}else
		if(ShowBuy==898){
					CantBuyBox("Purchase successful",ErrorMessage);
				}else
		if(ShowBuy==899){
					CantBuyBox("Purchase Failed",ErrorMessage);
				}else{
		
			ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.035f);
			GUI.Label(new Rect(_ScreenWidth*0.35f,_ScreenHeight*0.32f,_ScreenWidth*0.3f,_ScreenHeight*0.41f),"Confirm");
			// The "kkk" placeholder is swapped for a noun chosen by ShowBuy. Codes 220 and 1900
			// replace the whole sentence instead.
			string BuyText2="Are you sure you want to buy kkk for "+"<color=#F4ED07FF>"+AboutToBuyPrice.ToString("n0")+"</color>"+" coins?";
			if(ShowBuy==1){BuyText2=BuyText2.Replace("kkk","this clothing item");}
			if(ShowBuy==2){BuyText2=BuyText2.Replace("kkk","this accessory");}
			if(ShowBuy==3){BuyText2=BuyText2.Replace("kkk","this hair cut");}
			if(ShowBuy==4){BuyText2=BuyText2.Replace("kkk","this hair color");}
			if(ShowBuy==10){BuyText2=BuyText2.Replace("kkk","these skills");}
			if(ShowBuy==11){BuyText2=BuyText2.Replace("kkk","this map");}
			// For bike parts, the noun is the TypeName of the part type at CurrentClothesPlace.
			if(ShowBuy==20){BuyText2=BuyText2.Replace("kkk","this "+GetComponent<CustomizationScript>().AllBikeParts.BikeParts[CurrentClothesPlace].TypeName);}
			if(ShowBuy==220){BuyText2="Are you sure you want paint this bike part for "+"<color=#F4ED07FF>"+AboutToBuyPrice.ToString("n0")+"</color>"+" coins?";}
			if(ShowBuy==1900){BuyText2="Do you want to buy access to custom maps for "+"<color=#F4ED07FF>"+AboutToBuyPrice.ToString("n0")+"</color>"+" coins?";}
			
			ChangeSkin(GUIScript.Singleton.MyGUISkin6,0.025f);
			TextAnchor TempAnchor=GUI.skin.label.alignment;
			GUI.skin.label.alignment=TextAnchor.MiddleCenter;
			GUI.Label(new Rect(_ScreenWidth*0.3f,_ScreenHeight*0.38f,_ScreenWidth*0.4f,_ScreenHeight*0.32f),BuyText2);
			GUI.skin.label.alignment=TempAnchor;
			
			ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
			if(GUI.Button(new Rect(_ScreenWidth*0.405f,_ScreenHeight*0.69f,_ScreenWidth*0.19f,_ScreenHeight*0.08f),"Yes")){
				if(ShowBuy==1){
					// Clothing is recorded by appending AboutToBuy plus ";" to the bought string
					// for the current place. The owned state is then reloaded and rechecked, so
					// the menu shows the item as owned.
					SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money-=AboutToBuyPrice;
					SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtClothing[CurrentClothesPlace]+=AboutToBuy+";";
					GetComponent<CustomizationScript>().SaveAppearance();
					LoadBoughtClothing(CurrentClothesPlace,CurrentClothesKind);
					CheckIfOwned();GetOwnedShownNumber();
				}
				if(ShowBuy==2){
					SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money-=AboutToBuyPrice;
					// Accessories are keyed by CurrentClothesKind rather than place.
					// ShowDifferentAccessoriesTypes stores the accessory slot index in
					// CurrentClothesKind and fixes the place at 4.
					SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtAccessories[CurrentClothesKind]+=AboutToBuy+";";
					GetComponent<CustomizationScript>().SaveAppearance();
					LoadBoughtClothing(CurrentClothesPlace,CurrentClothesKind);
					CheckIfOwned();GetOwnedShownNumber();
				}
				// For hair cut and hair colour, only money is deducted before SaveAppearance. The
				// chosen style was already applied to the model while the player was previewing
				// it.
				if(ShowBuy==3 || ShowBuy==4){
					SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money-=AboutToBuyPrice;
					GetComponent<CustomizationScript>().SaveAppearance();
				}
				if(ShowBuy==10){
					SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money-=AboutToBuyPrice;
					// Copies the skill values staged in CurrentSkills into the saved character
					// slot by slot. AboutToBuyPrice is zeroed before GetSkillsInfo(true) runs.
					for(int i=0;i<CurrentSkills.Length;i++){
						SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[i]=CurrentSkills[i];
						}
					StartCoroutine(SaveTempData());
					AboutToBuyPrice=0;
					GetSkillsInfo(true);
				}
				if(ShowBuy==11){
					// A "BoughtMap" analytics event carrying the map number is sent before the
					// coins are taken and BoughtMaps[ShownMap] is set.
					Dictionary < string, object > analytics_data = new Dictionary< string, object >();
					analytics_data.Add ("Map", ShownMap.ToString());
					UnityEngine.Analytics.Analytics.CustomEvent ("BoughtMap", analytics_data);
					SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money-=AboutToBuyPrice;
					SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtMaps[ShownMap]=true;
					StartCoroutine(SaveTempData());
					}
				if(ShowBuy==20){
					SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money-=AboutToBuyPrice;
					SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtBikeParts+=AboutToBuy+";";
					// The bought part is marked in IsThisBought and equipped immediately, then the
					// appearance is saved.
					IsThisBought[CurrentShownItem]=true;
					GetComponent<CustomizationScript>().ChangeBikePart(CurrentClothesPlace,CurrentShownItem);
					GetComponent<CustomizationScript>().SaveAppearance();
					}
				if(ShowBuy==220){
					SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money-=AboutToBuyPrice;
					// Places 0 and 1 colour the steer and main tube. Places 2 to 9 map to
					// BikeMainMatsColors[place-2], so place 5 writes index 3.
					if(CurrentClothesPlace==0){SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeSteerColor=CurrentShownColor;}
					if(CurrentClothesPlace==1){SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainTubeColor=CurrentShownColor;}
					if(CurrentClothesPlace==2){SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[0]=CurrentShownColor;}
					if(CurrentClothesPlace==3){SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[1]=CurrentShownColor;}
					if(CurrentClothesPlace==4){SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[2]=CurrentShownColor;}
					if(CurrentClothesPlace==5){SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[3]=CurrentShownColor;}
					if(CurrentClothesPlace==6){SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[4]=CurrentShownColor;}
					if(CurrentClothesPlace==7){SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[5]=CurrentShownColor;}
					if(CurrentClothesPlace==8){SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[6]=CurrentShownColor;}
					if(CurrentClothesPlace==9){SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[7]=CurrentShownColor;}
					StartCoroutine(SaveTempData());
					}
				if(ShowBuy==1900){
					Dictionary < string, object > analytics_data = new Dictionary< string, object >();
					analytics_data.Add ("Map", "Custom");
					UnityEngine.Analytics.Analytics.CustomEvent ("BoughtMap", analytics_data);
					SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money-=AboutToBuyPrice;
					// Index 19 of BoughtMaps marks custom-map access, the same flag tested in the
					// coin check above. ChangeToCustom runs after the save coroutine has started.
					SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtMaps[19]=true;
					StartCoroutine(SaveTempData());
					ChangeToCustom();
					}
				// Every confirmed code closes the box after its own branch has run.
				ShowBuy=0;
				}
		}
	}

	/// <summary>
	/// Shows up to five accessory-slot buttons at a time, starting at the UpgradeLine row, with
	/// arrow buttons to scroll.
	/// </summary>
	public virtual void ShowDifferentAccessoriesTypes(){
		ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.025f);
		GUI.Box(new Rect(_ScreenWidth*0.61f,_ScreenHeight*0.25f,_ScreenWidth*0.32f,_ScreenHeight*0.6f),NothingString);
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
		if(GUI.Button(new Rect(_ScreenWidth*0.77f-_ScreenHeight*0.04f,_ScreenHeight*0.25f,_ScreenHeight*0.08f,_ScreenHeight*0.08f),GUIScript.Singleton.WhiteUp,GUIStyle.none)){
			if(UpgradeLine>0){UpgradeLine--;}
			}
		if(GUI.Button(new Rect(_ScreenWidth*0.77f-_ScreenHeight*0.04f,_ScreenHeight*0.77f,_ScreenHeight*0.08f,_ScreenHeight*0.08f),GUIScript.Singleton.WhiteDown,GUIStyle.none)){
			// Scrolling down stops once the last five slots are visible. With 7 slots, UpgradeLine
			// can reach 2, which shows slots 2 to 6. With five or fewer slots, it never moves.
			if(UpgradeLine<GetComponent<CustomizationScript>().AllAppearanceGender[Gender].AccessoriesPlaces.Length-5){UpgradeLine++;}
			}
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.025f);
		float Height=_ScreenHeight*0.33f;
		for(int i=UpgradeLine;i<UpgradeLine+5;i++){
			// This break handles a list shorter than the five-row window.
			if(i>=GetComponent<CustomizationScript>().AllAppearanceGender[Gender].AccessoriesPlaces.Length){break;}
			if(GUI.Button(new Rect(_ScreenWidth*0.63f,Height,_ScreenWidth*0.28f,_ScreenHeight*0.08f),GetComponent<CustomizationScript>().AllAppearanceGender[Gender].AccessoriesPlaces[i].Name)){
				CurrentClothesKind=i;
				CurrentClothesPlace=4;
				LoadBoughtClothing(CurrentClothesPlace,CurrentClothesKind);
				// OwnedInCategoryAmount is checked after LoadBoughtClothing has run for the chosen
				// slot. ChangeToSaved gets 0 if the slot is already enabled, 1 if something in it
				// is owned, and 2 otherwise.
				if(SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.AccessoriesEnabled[i]>0){ChangeToSaved(0);
				}else if(OwnedInCategoryAmount>0){ChangeToSaved(1);
				}else{ChangeToSaved(2);}
				// Appends the digit 1 to the current menu number, so a menu of 4 becomes 41.
				UpgradeMenu=int.Parse(UpgradeMenu+"1");
				// Slots 0, 1 and 3 move the model to the hair camera position, and slots 2 and 4
				// move it to the watch position. Any other slot leaves the model where it is.
				if(i==0 || i==1 || i==3){
					Model.position=HairPosition.position;
					Model.rotation=HairPosition.rotation;
				}else if(i==2 || i==4){
					Model.position=WatchPosition.position;
					Model.rotation=WatchPosition.rotation;
				}
				}
			Height+=_ScreenHeight*0.08f;
		}
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
		}
		
	/// <summary>
	/// Lists hair cuts five at a time with a price or check mark on each row, and shows a
	/// Buy/Equip/Accept button for the selected cut.
	/// </summary>
	public virtual void ShowHairKinds(){
		ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.025f);
		GUI.Box(new Rect(_ScreenWidth*0.61f,_ScreenHeight*0.25f,_ScreenWidth*0.32f,_ScreenHeight*0.6f),NothingString);
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
		if(GUI.Button(new Rect(_ScreenWidth*0.77f-_ScreenHeight*0.04f,_ScreenHeight*0.25f,_ScreenHeight*0.08f,_ScreenHeight*0.08f),GUIScript.Singleton.WhiteUp,GUIStyle.none)){
			if(UpgradeLine>0){UpgradeLine--;}
			}
		if(GUI.Button(new Rect(_ScreenWidth*0.77f-_ScreenHeight*0.04f,_ScreenHeight*0.77f,_ScreenHeight*0.08f,_ScreenHeight*0.08f),GUIScript.Singleton.WhiteDown,GUIStyle.none)){
			if(UpgradeLine<GetComponent<CustomizationScript>().AllAppearanceGender[Gender].HairCut.Length-5){UpgradeLine++;}
			}
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.022f);
		float Height=_ScreenHeight*0.33f;
		int HairCutLength=GetComponent<CustomizationScript>().AllAppearanceGender[Gender].HairCut.Length;
		for(int i=UpgradeLine;i<UpgradeLine+5;i++){
			if(i>=HairCutLength){break;}
			// The selected row is drawn with MyGUISkin4, and the skin is switched back to
			// MyGUISkin5 at the end of each row.
			if(CurrentShownItem==i){ChangeSkin(GUIScript.Singleton.MyGUISkin4,0.022f);}
			GUI.skin.button.alignment=TextAnchor.MiddleLeft;
			// Clicking a row applies the hair cut to the model straight away as a preview and
			// makes it the selected item.
			if(GUI.Button(new Rect(_ScreenWidth*0.63f,Height,_ScreenWidth*0.28f,_ScreenHeight*0.08f),GetComponent<CustomizationScript>().AllAppearanceGender[Gender].HairCut[i].Name)){
				GetComponent<CustomizationScript>().ChangeHairCut(i);
				CurrentShownItem=i;
				}
			
			// A price is shown unless the row is the saved hair cut or Money equals -9999. In
			// either of those cases a check mark is drawn instead.
			if(i!=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.HairCut && SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money!=-9999){
				if(CurrentShownItem==i){
					ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
					GUI.DrawTexture(new Rect(_ScreenWidth*0.92f-_ScreenHeight*0.073f,Height+_ScreenHeight*0.01f,_ScreenHeight*0.06f,_ScreenHeight*0.06f),GUIScript.Singleton.YellowMoneyIcon);
				}else
				GUI.DrawTexture(new Rect(_ScreenWidth*0.92f-_ScreenHeight*0.073f,Height+_ScreenHeight*0.01f,_ScreenHeight*0.06f,_ScreenHeight*0.06f),GUIScript.Singleton.WhiteMoneyIcon);
				GUI.Label(new Rect(_ScreenWidth*0.8f,Height+_ScreenHeight*0.02f,_ScreenWidth*0.1f,_ScreenHeight*0.08f),GetComponent<CustomizationScript>().AllAppearanceGender[Gender].HairCut[i].Price.ToString());
			}else{
				if(CurrentShownItem==i){GUI.DrawTexture(new Rect(_ScreenWidth*0.92f-_ScreenHeight*0.073f,Height+_ScreenHeight*0.01f,_ScreenHeight*0.06f,_ScreenHeight*0.06f),GUIScript.Singleton.YellowCheck);
				}else
				GUI.DrawTexture(new Rect(_ScreenWidth*0.92f-_ScreenHeight*0.073f,Height+_ScreenHeight*0.01f,_ScreenHeight*0.06f,_ScreenHeight*0.06f),GUIScript.Singleton.WhiteCheck);
			}
			
			ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.022f);
			Height+=_ScreenHeight*0.08f;
		}
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin2,0.025f);
		string ButtonText="Buy";
		bool Enough=true;
		// A negative CurrentShownItem means nothing is selected, so no button is drawn.
		if(CurrentShownItem>=0){
			// The label checks run in order: Money of -9999 gives "Accept", the saved cut gives
			// "Equip", and otherwise the label stays "Buy". Too few coins switches to MyGUISkin6
			// and clears Enough.
			if(SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money==-9999){ButtonText="Accept";
			}else if(CurrentShownItem==SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.HairCut){ButtonText="Equip";
			}else if(SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money<GetComponent<CustomizationScript>().AllAppearanceGender[Gender].HairCut[CurrentShownItem].Price){
				Enough=false;ChangeSkin(GUIScript.Singleton.MyGUISkin6,0.025f);
			}
		
			if(GUI.Button(new Rect(_ScreenWidth*0.755f,_ScreenHeight*0.87f,_ScreenWidth*0.115f,_ScreenHeight*0.08f),ButtonText)){
				if(ButtonText=="Buy"){
					// Buying does not charge here. It sets AboutToBuyPrice and ShowBuy 3, and
					// ShowBuyBox takes the money once the player confirms.
					if(Enough){AboutToBuyPrice=GetComponent<CustomizationScript>().AllAppearanceGender[Gender].HairCut[CurrentShownItem].Price;
						ShowBuy=3;
						}
				}else{
					// Equip and Accept save the appearance directly. Accept also sets UpgradeMenu
					// to 12.
					if(SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money==-9999){UpgradeMenu=12;
						}
					GetComponent<CustomizationScript>().SaveAppearance();
					}
				}
		}else{
			ChangeSkin(GUIScript.Singleton.MyGUISkin6,0.025f);
			}
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
		}
	}
