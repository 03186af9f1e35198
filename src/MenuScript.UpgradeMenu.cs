/*
 * Draws the upgrade screen with Unity's immediate-mode GUI, which is rebuilt on every GUI pass.
 * One integer, UpgradeMenu, records the current submenu as a string of digits: 1 is character, 2
 * is bike and 3 is skills, and a deeper choice adds a digit (1 then 11 then 111). GUIUpgradeMenu
 * picks which block or helper to draw from that value. ShowBikePartTypes sets CurrentClothesPlace,
 * CurrentShownItem and UpgradeLine, and ShowBikeParts then reads them to list the variants of one
 * part type. A purchase is handed off by filling AboutToBuy and AboutToBuyPrice and setting
 * ShowBuy, and a nonzero ShowBuy greys out this whole screen.
 */
using UnityEngine;

public partial class MenuScript : MonoBehaviour {

	public virtual void GUIUpgradeMenu(){
		if(ShowBuy>0 || ShowIAP)GUI.enabled=false;
		GUIConstantFrame("Upgrade");
		if(GUI.Button(new Rect(_ScreenWidth*0.87f,_ScreenHeight*0.01f,_ScreenHeight*0.1f,_ScreenHeight*0.1f),GUIScript.Singleton.YellowClose,GUIStyle.none))BackButton();
		ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
		if(UpgradeMenu==0){
		    if(GUI.Button(new Rect(_ScreenWidth*0.62f,_ScreenHeight*0.3f,_ScreenWidth*0.3f,_ScreenHeight*0.08f),"Character")){
				UpgradeMenu=1;
				// Each category moves Model to a preset transform so the relevant part is in view,
				// and resets its Animator to the Stand state.
				Model.position=CustCharacterPosition.position;
				Model.rotation=CustCharacterPosition.rotation;
				((Animator)Model.GetComponent(typeof(Animator))).Play("Stand");
			}
			if(GUI.Button(new Rect(_ScreenWidth*0.62f,_ScreenHeight*0.5f,_ScreenWidth*0.3f,_ScreenHeight*0.08f),"Bike")){
				Model.position=CustBikePosition.position;
				Model.rotation=CustBikePosition.rotation;
				((Animator)Model.GetComponent(typeof(Animator))).Play("Stand");
				UpgradeMenu=2;
			}
			if(GUI.Button(new Rect(_ScreenWidth*0.62f,_ScreenHeight*0.7f,_ScreenWidth*0.3f,_ScreenHeight*0.08f),"Skills")){
				GetSkillsInfo(true);
				UpgradeMenu=3;
			}
		}
		if(UpgradeMenu==1){
			if(GUI.Button(new Rect(_ScreenWidth*0.62f,_ScreenHeight*0.3f,_ScreenWidth*0.3f,_ScreenHeight*0.08f),"Clothing"))UpgradeMenu=11;
			if(GUI.Button(new Rect(_ScreenWidth*0.62f,_ScreenHeight*0.5f,_ScreenWidth*0.3f,_ScreenHeight*0.08f),"Hair")){
				Model.position=HairPosition.position;
				Model.rotation=HairPosition.rotation;
				UpgradeMenu=12;					
			}
		}
		if(UpgradeMenu==11){
			// Hats, Shirts, Pants and Shoes set CurrentClothesPlace to slots 0 to 3 before loading
			// the owned items for that slot. That order matters, because LoadBoughtClothingAll is
			// passed the value that was just set.
			if(GUI.Button(new Rect(_ScreenWidth*0.62f,_ScreenHeight*0.3f,_ScreenWidth*0.3f,_ScreenHeight*0.08f),"Hats")){
				UpgradeMenu=111;
				Model.position=HairPosition.position;
				Model.rotation=HairPosition.rotation;
				CurrentClothesPlace=0;
				LoadBoughtClothingAll(CurrentClothesPlace);
			}
			if(GUI.Button(new Rect(_ScreenWidth*0.62f,_ScreenHeight*0.4f,_ScreenWidth*0.3f,_ScreenHeight*0.08f),"Shirts")){
				UpgradeMenu=112;
				Model.position=ShirtPosition.position;
				Model.rotation=ShirtPosition.rotation;
				CurrentClothesPlace=1;
				LoadBoughtClothingAll(CurrentClothesPlace);
			}
			if(GUI.Button(new Rect(_ScreenWidth*0.62f,_ScreenHeight*0.5f,_ScreenWidth*0.3f,_ScreenHeight*0.08f),"Pants")){
				UpgradeMenu=113;
				Model.position=PantsPosition.position;
				Model.rotation=PantsPosition.rotation;
				CurrentClothesPlace=2;
				LoadBoughtClothingAll(CurrentClothesPlace);
			}
			if(GUI.Button(new Rect(_ScreenWidth*0.62f,_ScreenHeight*0.6f,_ScreenWidth*0.3f,_ScreenHeight*0.08f),"Shoes")){
				UpgradeMenu=114;
				Model.position=ShoesPosition.position;
				Model.rotation=ShoesPosition.rotation;					
				CurrentClothesPlace=3;
				LoadBoughtClothingAll(CurrentClothesPlace);
			}
			if(GUI.Button(new Rect(_ScreenWidth*0.62f,_ScreenHeight*0.7f,_ScreenWidth*0.3f,_ScreenHeight*0.08f),"Accessories"))UpgradeMenu=115;
		}
		if(UpgradeMenu==111||UpgradeMenu==112||UpgradeMenu==113||UpgradeMenu==114)ShowDifferentClothesTypes();
		if(UpgradeMenu==115)ShowDifferentAccessoriesTypes();
		if(UpgradeMenu==1151){
			CurrentClothesPlace=4;
			GUICreateItem();
		}
		if(UpgradeMenu==1111)GUICreateItem();
		if(UpgradeMenu==1121)GUICreateItem();
		if(UpgradeMenu==1131)GUICreateItem();
		if(UpgradeMenu==1141)GUICreateItem();
		if(UpgradeMenu==12){
			if(GUI.Button(new Rect(_ScreenWidth*0.62f,_ScreenHeight*0.3f,_ScreenWidth*0.3f,_ScreenHeight*0.08f),"Hair Cut")){
				// The list starts four rows above the current item and is clamped at 0. A HairCut
				// of 6 gives UpgradeLine 2, and a HairCut of 2 gives -2, which becomes 0.
				CurrentShownItem=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.HairCut;
				UpgradeLine=CurrentShownItem-4;
				if(UpgradeLine<0)UpgradeLine=0;
				UpgradeMenu=121;
			}
			if(GUI.Button(new Rect(_ScreenWidth*0.62f,_ScreenHeight*0.5f,_ScreenWidth*0.3f,_ScreenHeight*0.08f),"Hair Color")){
				CurrentShownItem=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.HairColor;
				UpgradeMenu=122;
			}
		}
		if(UpgradeMenu==121)ShowHairKinds();
		if(UpgradeMenu==122)ShowHairColors();
		if(UpgradeMenu==2){
			if(GUI.Button(new Rect(_ScreenWidth*0.62f,_ScreenHeight*0.3f,_ScreenWidth*0.3f,_ScreenHeight*0.08f),"Bike Parts"))UpgradeMenu=21;
			if(GUI.Button(new Rect(_ScreenWidth*0.62f,_ScreenHeight*0.5f,_ScreenWidth*0.3f,_ScreenHeight*0.08f),"Paint Bike"))UpgradeMenu=22;
		}
		if(UpgradeMenu==21)ShowBikePartTypes();
		if(UpgradeMenu==22){
			// CurrentClothesPlace is reused here as a paint slot from 0 to 9. Slots 0 and 1 read
			// their own colour fields, and slots 2 to 9 read BikeMainMatsColors[slot-2], so Tires
			// (slot 8) reads index 6. Every slot then opens GUIPaintBike through value 220.
			if(GUI.Button(new Rect(_ScreenWidth*0.52f,_ScreenHeight*0.3f,_ScreenWidth*0.22f,_ScreenHeight*0.08f),"Handlebar & Forks")){
				 CurrentClothesPlace=0;
				 UpgradeMenu=220;
				 CurrentShownColor=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeSteerColor;
			}
			if(GUI.Button(new Rect(_ScreenWidth*0.52f,_ScreenHeight*0.4f,_ScreenWidth*0.22f,_ScreenHeight*0.08f),"Frame")){
				 CurrentClothesPlace=1;
				 UpgradeMenu=220;
				 CurrentShownColor=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainTubeColor;
			}
			if(GUI.Button(new Rect(_ScreenWidth*0.52f,_ScreenHeight*0.5f,_ScreenWidth*0.22f,_ScreenHeight*0.08f),"Pegs")){
				 CurrentClothesPlace=2;
				 UpgradeMenu=220;
				 CurrentShownColor=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[0];
			}
			if(GUI.Button(new Rect(_ScreenWidth*0.52f,_ScreenHeight*0.6f,_ScreenWidth*0.22f,_ScreenHeight*0.08f),"Seat & Grips")){
				 CurrentClothesPlace=3;
				 UpgradeMenu=220;
				 CurrentShownColor=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[1];
			}
			if(GUI.Button(new Rect(_ScreenWidth*0.52f,_ScreenHeight*0.7f,_ScreenWidth*0.22f,_ScreenHeight*0.08f),"Spokes & Chain")){
				 CurrentClothesPlace=4;
				 UpgradeMenu=220;
				 CurrentShownColor=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[2];
			}
			if(GUI.Button(new Rect(_ScreenWidth*0.76f,_ScreenHeight*0.3f,_ScreenWidth*0.22f,_ScreenHeight*0.08f),"Pedals")){
				 CurrentClothesPlace=5;
				 UpgradeMenu=220;
				 CurrentShownColor=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[3];
			}
			if(GUI.Button(new Rect(_ScreenWidth*0.76f,_ScreenHeight*0.4f,_ScreenWidth*0.22f,_ScreenHeight*0.08f),"Crank & Hubs")){
				 CurrentClothesPlace=6;
				 UpgradeMenu=220;
				 CurrentShownColor=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[4];
			}
			if(GUI.Button(new Rect(_ScreenWidth*0.76f,_ScreenHeight*0.5f,_ScreenWidth*0.22f,_ScreenHeight*0.08f),"Stem")){
				 CurrentClothesPlace=7;
				 UpgradeMenu=220;
				 CurrentShownColor=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[5];
			}
			if(GUI.Button(new Rect(_ScreenWidth*0.76f,_ScreenHeight*0.6f,_ScreenWidth*0.22f,_ScreenHeight*0.08f),"Tires")){
				 CurrentClothesPlace=8;
				 UpgradeMenu=220;
				 CurrentShownColor=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[6];
			}
			if(GUI.Button(new Rect(_ScreenWidth*0.76f,_ScreenHeight*0.7f,_ScreenWidth*0.22f,_ScreenHeight*0.08f),"Rims")){
				 CurrentClothesPlace=9;
				 UpgradeMenu=220;
				 CurrentShownColor=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[7];
			}
		}
		if(UpgradeMenu==220)GUIPaintBike();
		// The values 211 to 213 come from ShowBikePartTypes, which appends the chosen type number
		// to 21.
		if(UpgradeMenu==211||UpgradeMenu==212||UpgradeMenu==213)ShowBikeParts();
		if(UpgradeMenu==3)GUISkaterSkills();
		GUI.enabled=true;
	}
	/// <summary>
	/// Shows a scrolling window of five bike part types starting at UpgradeLine. Choosing one loads
	/// the owned variants and moves on to ShowBikeParts.
	/// </summary>
	public virtual void ShowBikePartTypes(){
		ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.025f);
		GUI.Box(new Rect(_ScreenWidth*0.61f,_ScreenHeight*0.25f,_ScreenWidth*0.32f,_ScreenHeight*0.6f),NothingString);
		ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
		if(GUI.Button(new Rect(_ScreenWidth*0.77f-_ScreenHeight*0.04f,_ScreenHeight*0.25f,_ScreenHeight*0.08f,_ScreenHeight*0.08f),GUIScript.Singleton.WhiteUp,GUIStyle.none))
			if(UpgradeLine>0)UpgradeLine--;
		if(GUI.Button(new Rect(_ScreenWidth*0.77f-_ScreenHeight*0.04f,_ScreenHeight*0.77f,_ScreenHeight*0.08f,_ScreenHeight*0.08f),GUIScript.Singleton.WhiteDown,GUIStyle.none))
			if(UpgradeLine<((CustomizationScript)GetComponent(typeof(CustomizationScript))).AllBikeParts.BikeParts.Length-5)UpgradeLine++;
        ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.025f);
		float rowY=_ScreenHeight*0.33f;
		for(int a=UpgradeLine;a<UpgradeLine+5;a++){
			// Stops early when the list has fewer rows than the window, so indexing never goes
			// past the end of the array.
			if(a>=((CustomizationScript)GetComponent(typeof(CustomizationScript))).AllBikeParts.BikeParts.Length)break;
			if(GUI.Button(new Rect(_ScreenWidth*0.63f,rowY,_ScreenWidth*0.28f,_ScreenHeight*0.08f),((CustomizationScript)GetComponent(typeof(CustomizationScript))).AllBikeParts.BikeParts[a].TypeName)){
				LoadBoughtBikeParts(a.ToString());
				// Builds the next menu value by appending digits. With UpgradeMenu 21 and a=1,
				// "21"+"2" parses to 212.
				UpgradeMenu=int.Parse(UpgradeMenu.ToString()+(a+1).ToString());
				// Only types 0 to 2 have a stored equipped index here. For any other a,
				// CurrentShownItem keeps whatever value it had.
				if(a==0)CurrentShownItem=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeSteer;
				else if(a==1)CurrentShownItem=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeFrontTube;
				else if(a==2)CurrentShownItem=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainTube;
				// The scroll is reused for the variant list and positioned four rows above the
				// equipped variant. Equipped variant 9 gives UpgradeLine 5.
				UpgradeLine=CurrentShownItem-4;
				if(UpgradeLine<0)UpgradeLine=0;
				// From here on CurrentClothesPlace holds the bike part type index that
				// ShowBikeParts uses for BikeObj, Prices and the equipped lookup.
				CurrentClothesPlace=a;				
			}
			 rowY+=_ScreenHeight*0.08f;
		}
		ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
	}
	/// <summary>
	/// Lists the variants of bike part type CurrentClothesPlace five rows at a time. Clicking a row
	/// applies the variant at once through ChangeBikePart. The bottom button then buys, equips or
	/// accepts the variant chosen in CurrentShownItem.
	/// </summary>
	public virtual void ShowBikeParts(){
		ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.025f);
		GUI.Box(new Rect(_ScreenWidth*0.61f,_ScreenHeight*0.25f,_ScreenWidth*0.32f,_ScreenHeight*0.6f),NothingString);
		ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
		if(GUI.Button(new Rect(_ScreenWidth*0.77f-_ScreenHeight*0.04f,_ScreenHeight*0.25f,_ScreenHeight*0.08f,_ScreenHeight*0.08f),GUIScript.Singleton.WhiteUp,GUIStyle.none))
			if(UpgradeLine>0)UpgradeLine--;
		if(GUI.Button(new Rect(_ScreenWidth*0.77f-_ScreenHeight*0.04f,_ScreenHeight*0.77f,_ScreenHeight*0.08f,_ScreenHeight*0.08f),GUIScript.Singleton.WhiteDown,GUIStyle.none))
			if(UpgradeLine<((CustomizationScript)GetComponent(typeof(CustomizationScript))).AllBikeParts.BikeParts[CurrentClothesPlace].BikeObj.Length-5)UpgradeLine++;
        ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.022f);
		float rowY=_ScreenHeight*0.33f;
		int partCount=((CustomizationScript)GetComponent(typeof(CustomizationScript))).AllBikeParts.BikeParts[CurrentClothesPlace].BikeObj.Length;
        for(int a=UpgradeLine;a<UpgradeLine+5;a++){
			if(a>=partCount)break;
			// Highlight skin for the selected row. The ChangeSkin call at the end of the loop resets it
			// every iteration, so the highlight does not carry into the next row.
			if(CurrentShownItem==a)ChangeSkin(GUIScript.Singleton.MyGUISkin4,0.022f);
			string partLabel=((CustomizationScript)GetComponent(typeof(CustomizationScript))).AllBikeParts.BikeParts[CurrentClothesPlace].TypeName+" "+(a+1);
			// The alignment is set on the current skin's button style on every row, because
			// ChangeSkin swaps skins inside the loop.
			GUI.skin.button.alignment=TextAnchor.MiddleLeft;
			if(GUI.Button(new Rect(_ScreenWidth*0.63f,rowY,_ScreenWidth*0.28f,_ScreenHeight*0.08f),partLabel)){
				((CustomizationScript)GetComponent(typeof(CustomizationScript))).ChangeBikePart(CurrentClothesPlace,a);
				CurrentShownItem=a;
			}
			if(SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money==-9999)IsThisBought[a]=true;
			// A row not yet owned shows a money icon, yellow when the row is selected, together
			// with its price from Prices[a].
			if(!IsThisBought[a]){
				if(CurrentShownItem==a){
					ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
					GUI.DrawTexture(new Rect(_ScreenWidth*0.92f-_ScreenHeight*0.073f,rowY+_ScreenHeight*0.01f,_ScreenHeight*0.06f,_ScreenHeight*0.06f),GUIScript.Singleton.YellowMoneyIcon);
				}else GUI.DrawTexture(new Rect(_ScreenWidth*0.92f-_ScreenHeight*0.073f,rowY+_ScreenHeight*0.01f,_ScreenHeight*0.06f,_ScreenHeight*0.06f),GUIScript.Singleton.WhiteMoneyIcon);
				GUI.Label(new Rect(_ScreenWidth*0.8f,rowY+_ScreenHeight*0.02f,_ScreenWidth*0.1f,_ScreenHeight*0.08f),((CustomizationScript)GetComponent(typeof(CustomizationScript))).AllBikeParts.BikeParts[CurrentClothesPlace].Prices[a].ToString());
			}else{
				Texture2D checkMark=null;
				// equippedPart is the equipped index for the current type, with place 0 as the default. It
				// selects the check mark shown for an owned row.
				int equippedPart=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeSteer;
				if(CurrentClothesPlace==1)equippedPart=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeFrontTube;
				if(CurrentClothesPlace==2)equippedPart=SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainTube;
				// An owned row picks one of four check marks, depending on whether it is the
				// selected row and whether it is the equipped variant. For example, a row that is
				// selected but not equipped gets YellowCheck2.
				if(CurrentShownItem==a)if(a==equippedPart)checkMark=GUIScript.Singleton.YellowCheck; else checkMark=GUIScript.Singleton.YellowCheck2;
				else if(a==equippedPart)checkMark=GUIScript.Singleton.WhiteCheck; else checkMark=GUIScript.Singleton.WhiteCheck2;
				GUI.DrawTexture(new Rect(_ScreenWidth*0.92f-_ScreenHeight*0.073f,rowY+_ScreenHeight*0.01f,_ScreenHeight*0.06f,_ScreenHeight*0.06f),checkMark);
			}
			ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.022f);
			rowY+=_ScreenHeight*0.08f;
		}
		ChangeSkin(GUIScript.Singleton.MyGUISkin2,0.025f);
		// The label decides the action: Buy, Equip when the variant is owned, or Accept when Money
		// is -9999. If CurrentShownItem is negative, no button is drawn.
		string d="Buy";
		if(CurrentShownItem>=0){
			if(SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money==-9999)d="Accept"; else if(IsThisBought[CurrentShownItem])d="Equip";
			if(GUI.Button(new Rect(_ScreenWidth*0.755f,_ScreenHeight*0.87f,_ScreenWidth*0.115f,_ScreenHeight*0.08f),d))
				if(d=="Buy"){
			 		AboutToBuy=CurrentClothesPlace+"-"+CurrentShownItem;
			 		AboutToBuyPrice=((CustomizationScript)GetComponent(typeof(CustomizationScript))).AllBikeParts.BikeParts[CurrentClothesPlace].Prices[CurrentShownItem];
					ShowBuy=20;
				}else {
					((CustomizationScript)GetComponent(typeof(CustomizationScript))).SaveAppearance();
					if(d=="Accept"){
						UpgradeMenu=21;
						UpgradeLine=0;
					}
			}
		}else ChangeSkin(GUIScript.Singleton.MyGUISkin6,0.025f);
		ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
	}
}
