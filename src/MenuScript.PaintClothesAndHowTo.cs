/*
 * IMGUI drawing code for a customization menu, made of methods that only work when called during a
 * Unity GUI pass. The bike painter previews colors on the bike through CustomizationScript right
 * away. It saves the chosen color into the current character's bike in SaveScript temp data only
 * on Accept, or hands the price to a buy step on Paint. The clothes list pages through clothing
 * kinds five at a time and moves on to a color step by changing UpgradeMenu. The color helpers
 * share CurrentColorString and CurrentColorAmounts, so GetAmountOfMaterials has to run before
 * GetStandardColors or ChangeColorString. The how-to viewer shows up to four tutorial images and
 * clears them on close.
 */
using UnityEngine;
using System;

//A fair amount of these methods are long, since needlessly subdividing them would simply make
//it less clear why things are done the way they are done.

public partial class MenuScript : MonoBehaviour{

	#region GUIBike
	
	/// <summary>
	/// Draws the panel for recoloring one bike part, chosen by CurrentClothesPlace (0 to 9), and
	/// scrolls through CurrentShownColor. The parts that CurrentClothesPlace 2 to 9 selects map in
	/// order to BikeMainMatsColors[0] to [7].
	/// </summary>
	public void GUIPaintBike(){
		GUI.Box(new Rect(_ScreenWidth*0.45f,_ScreenHeight*0.3f,_ScreenWidth*0.52f,_ScreenHeight*0.45f), NothingString);
		ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.035f);	
		
		// The base price of the shown color is scaled per part, with the cast truncating. For a
		// base of 101: handlebar and frame cost 202, pegs 101, seat, spokes and pedals 75 (75.75
		// truncated), stem 50. Crank, tires and rims keep the base price.
		int Price = GetComponent<CustomizationScript>().AllColorPrices[CurrentShownColor];
		string LabelText = "Change color of ";
		int TempColor = 0;
		//BikeSteerColor
		if(CurrentClothesPlace==0){
			LabelText=LabelText+"Handlebar & Forks";
			Price=(int)(Price * 2f);
			TempColor = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeSteerColor;
		}//BikeMainTubeColor
		else if(CurrentClothesPlace==1){
			LabelText=LabelText+"Frame";
			Price=(int)(Price * 2f);
			TempColor = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainTubeColor;
		}//BikeMainMatsColors[0]
		else if(CurrentClothesPlace==2){
			LabelText=LabelText+"Pegs";
			Price=(int)(Price * 1f);
			TempColor = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[0];
		}//BikeMainMatsColors[1]
		else if(CurrentClothesPlace==3)
		{
			LabelText=LabelText+"Seat & Grips";
			Price=(int)(Price * 0.75f);
			TempColor = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[1];
		}//BikeMainMatsColors[2]
		else if(CurrentClothesPlace==4)
		{
			LabelText=LabelText+"Spokes & Chain";
			Price=(int)(Price * 0.75f);
			TempColor = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[2];
		}//BikeMainMatsColors[3]
		else if(CurrentClothesPlace==5)
		{
			LabelText=LabelText+"Pedals";
			Price=(int)(Price * 0.75f);
			TempColor = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[3];
		}//BikeMainMatsColors[4]
		else if(CurrentClothesPlace==6)
		{
			LabelText=LabelText+"Crank & Hubs";
			TempColor = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[4];
		}//BikeMainMatsColors[5]
		else if(CurrentClothesPlace==7)
		{
			LabelText=LabelText+"Stem";
			Price=(int)(Price * 0.5f);
			TempColor = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[5];
		}//BikeMainMatsColors[6]
		else if(CurrentClothesPlace==8)
		{
			LabelText=LabelText+"Tires";
			TempColor = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[6];
		}//BikeMainMatsColors[7]
		else if(CurrentClothesPlace==9)
		{
			LabelText=LabelText+"Rims";
			TempColor = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[7];
		}
		
		GUI.Label(new Rect(_ScreenWidth*0.5f,_ScreenHeight*0.35f,_ScreenWidth*0.45f,_ScreenHeight*0.2f),LabelText);
		//Change color slider left
		if(GUI.RepeatButton(new Rect(_ScreenWidth*0.45f,_ScreenHeight*0.5f,_ScreenWidth*0.05f,_ScreenWidth*0.05f), GUIScript.Singleton.WhiteSmallerThan, GUIStyle.none) && Time.time > LastChangeTime + 0.2f){
			LastChangeTime = Time.time;
			CurrentShownColor--;
			if(CurrentShownColor<0)
				CurrentShownColor+=GetComponent<CustomizationScript>().AllColorTextures.Length;
	
			// Only previews the color on the bike; nothing is written to the save data until
			// Accept.
			GetComponent<CustomizationScript>().ChangeBikeColor(CurrentClothesPlace,CurrentShownColor);
		}
		//Change color slider right
		if(GUI.RepeatButton(new Rect(_ScreenWidth*0.92f,_ScreenHeight*0.5f,_ScreenWidth*0.05f,_ScreenWidth*0.05f), GUIScript.Singleton.WhiteBiggerThan, GUIStyle.none) && Time.time > LastChangeTime + 0.2f){
			// Shares LastChangeTime with the left arrow, so holding either arrow is throttled by
			// the same timer.
			LastChangeTime = Time.time;
			CurrentShownColor++;
			if(CurrentShownColor>=GetComponent<CustomizationScript>().AllColorTextures.Length)
				CurrentShownColor-=GetComponent<CustomizationScript>().AllColorTextures.Length;
			
			GetComponent<CustomizationScript>().ChangeBikeColor(CurrentClothesPlace,CurrentShownColor);
		}
		
		//Current Color (0)
		GUI.DrawTexture(new Rect(_ScreenWidth*0.68071f,_ScreenHeight*0.5f-_ScreenWidth*0.005f,_ScreenWidth*0.05857f,_ScreenWidth*0.05857f),GetComponent<CustomizationScript>().AllColorTextures[0]);
		//Other colors (7)
		float OtherColorXStart = _ScreenWidth*0.51f;
		// Draws seven swatches for offsets -3 to +3 around CurrentShownColor, each wrapped once
		// into range. With 20 textures and CurrentShownColor 1, the swatches are colors 18, 19, 0,
		// 1, 2, 3, 4.
		for(int i=0;i<7;i++){
			float Size = _ScreenWidth*0.04857f;
			int TempCurCol = CurrentShownColor + (i - 3);
			if(TempCurCol>=GetComponent<CustomizationScript>().AllColorTextures.Length)
				TempCurCol-=GetComponent<CustomizationScript>().AllColorTextures.Length;
			else if(TempCurCol<0)
				TempCurCol+=GetComponent<CustomizationScript>().AllColorTextures.Length;
			// The invisible button is placed before the texture in the same rectangle, so the
			// swatch image draws on top while the button still catches the click.
			if(GUI.Button(new Rect(OtherColorXStart,_ScreenHeight*0.5f,Size,Size),NothingString,GUIStyle.none)){
				CurrentShownColor = TempCurCol;
				GetComponent<CustomizationScript>().ChangeBikeColor(CurrentClothesPlace,CurrentShownColor);
			}
			GUI.DrawTexture(new Rect(OtherColorXStart,_ScreenHeight*0.5f,Size,Size),GetComponent<CustomizationScript>().AllColorTextures[TempCurCol]);
			// Each swatch advances by its own size plus a gap of 1% of screen width.
			OtherColorXStart+=Size+_ScreenWidth*0.01f;
		}
		
		bool Purchasing = false;
		
		// A part whose shown color already matches its saved color costs nothing. That makes Price
		// 0, which switches the bottom button from Paint to Accept.
		if(CurrentClothesPlace==0 && CurrentShownColor == SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeSteerColor) Price=0;
		if(CurrentClothesPlace==1 && CurrentShownColor == SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainTubeColor) Price=0;
		if(CurrentClothesPlace==2 && CurrentShownColor == SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[0]) Price=0;
		if(CurrentClothesPlace==3 && CurrentShownColor == SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[1]) Price=0;
		if(CurrentClothesPlace==4 && CurrentShownColor == SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[2]) Price=0;
		if(CurrentClothesPlace==5 && CurrentShownColor == SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[3]) Price=0;
		if(CurrentClothesPlace==6 && CurrentShownColor == SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[4]) Price=0;
		if(CurrentClothesPlace==7 && CurrentShownColor == SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[5]) Price=0;
		if(CurrentClothesPlace==8 && CurrentShownColor == SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[6]) Price=0;
		if(CurrentClothesPlace==9 && CurrentShownColor == SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[7]) Price=0;
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
		// No red cost label is drawn when the character's Money equals -9999, and none is drawn
		// when the color is free.
		if(Price>0 && SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money!=-9999){
			ChangeSkin(GUIScript.Singleton.MyGUISkin3,0.025f);
			Color OldCol = GUI.color;
			GUI.color=Color.red;
			// The label alignment is changed on the shared skin, so it is put back to UpperCenter
			// right after drawing.
			GUI.skin.label.alignment=TextAnchor.UpperLeft;
			GUI.Label(new Rect(_ScreenWidth*0.555f,_ScreenHeight*0.04f,_ScreenWidth*0.15f,_ScreenHeight*0.08f),"-"+Price.ToString("n0"));
			GUI.skin.label.alignment=TextAnchor.UpperCenter;
			GUI.color=OldCol;
		}
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin2,0.025f);
		//Accept
		if(SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money==-9999 || Price==0){
			if(GUI.Button(new Rect(_ScreenWidth*0.755f,_ScreenHeight*0.87f,_ScreenWidth*0.115f,_ScreenHeight*0.08f),"Accept")){
				//Save this color change
				if(CurrentClothesPlace==0) SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeSteerColor = CurrentShownColor;
				if(CurrentClothesPlace==1) SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainTubeColor = CurrentShownColor;
				if(CurrentClothesPlace==2) SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[0] = CurrentShownColor;
				if(CurrentClothesPlace==3) SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[1] = CurrentShownColor;
				if(CurrentClothesPlace==4) SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[2] = CurrentShownColor;
				if(CurrentClothesPlace==5) SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[3] = CurrentShownColor;
				if(CurrentClothesPlace==6) SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[4] = CurrentShownColor;
				if(CurrentClothesPlace==7) SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[5] = CurrentShownColor;
				if(CurrentClothesPlace==8) SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[6] = CurrentShownColor;
				if(CurrentClothesPlace==9) SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[7] = CurrentShownColor;
				
				//We save the most recently chosen bike and appearance, so we can simply quit and continue where we left off.
				StartCoroutine(SaveTempData());
				// After starting the save coroutine, the menu state moves to 22.
				UpgradeMenu=22;
			}
		}//Purchase
		else if(GUI.Button(new Rect(_ScreenWidth*0.755f,_ScreenHeight*0.87f,_ScreenWidth*0.115f,_ScreenHeight*0.08f),"Paint")){
			// Paint does not charge here. It only stores the price in AboutToBuyPrice and sets
			// ShowBuy to 220, leaving the purchase to whatever reads those fields.
			AboutToBuyPrice = Price;
			ShowBuy=220;
		}
		
		// Resets GUI.enabled and the default skin, so later GUI code in the same pass is not
		// affected by this panel.
		GUI.enabled=true;
		ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
	}
	#endregion
	
	#region GUICharacter
	
	/// <summary>
	/// The side arrows call ChangeToNext and are disabled when OwnedInCategoryAmount is 0. The list
	/// is drawn only in the else branch, so it is skipped on a frame where an arrow was clicked,
	/// and GUI.enabled is restored only there.
	/// </summary>
	public void ShowDifferentClothesTypes(){
		bool OldEnabledState = GUI.enabled;
		if(OwnedInCategoryAmount==0)
			GUI.enabled=false;
		
		if(GUI.Button(new Rect(_ScreenWidth*0.01f,_ScreenHeight*0.5f,_ScreenWidth*0.08f,_ScreenWidth*0.08f),GUIScript.Singleton.WhiteSmallerThan,GUIStyle.none))
			ChangeToNext(-1);
		else if(GUI.Button(new Rect(_ScreenWidth*0.37f,_ScreenHeight*0.5f,_ScreenWidth*0.08f,_ScreenWidth*0.08f),GUIScript.Singleton.WhiteBiggerThan,GUIStyle.none))
			ChangeToNext(1);
		//UpgradeMenu controls which item we are currently organizing clothing for.
		//Here we show the items that can be placed there.
		else{
			
			GUI.enabled=OldEnabledState;
		
			ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.025f);
			GUI.Box(new Rect(_ScreenWidth*0.61f,_ScreenHeight*0.25f,_ScreenWidth*0.32f,_ScreenHeight*0.6f), NothingString);
			
			ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
			//Up / Down
			if(GUI.Button(new Rect(_ScreenWidth*0.77f-_ScreenHeight*0.04f,_ScreenHeight*0.25f,_ScreenHeight*0.08f,_ScreenHeight*0.08f),GUIScript.Singleton.WhiteUp,GUIStyle.none) && UpgradeLine>0)
				UpgradeLine--;
			// Down scrolling stops at Length - 5, so the last page shows exactly the last five
			// kinds. With 8 kinds, UpgradeLine tops out at 3 and shows rows 3 to 7.
			if(GUI.Button(new Rect(_ScreenWidth*0.77f-_ScreenHeight*0.04f,_ScreenHeight*0.77f,_ScreenHeight*0.08f,_ScreenHeight*0.08f),GUIScript.Singleton.WhiteDown,GUIStyle.none) && UpgradeLine<GetComponent<CustomizationScript>().AllAppearanceGender[Gender].ClothesPlaces[CurrentClothesPlace].ClothesKinds.Length-5)
				UpgradeLine++;
			
			ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.025f);
			float StartYPos = _ScreenHeight*0.33f;
			
			int VisibleRows = 5;
			
			// Shows at most VisibleRows entries starting at UpgradeLine. The break handles lists
			// with fewer than five kinds.
			for(int i=UpgradeLine;i<UpgradeLine+VisibleRows;i++){
				if(i>=GetComponent<CustomizationScript>().AllAppearanceGender[Gender].ClothesPlaces[CurrentClothesPlace].ClothesKinds.Length){
					break;
				}
				
				if(GUI.Button(new Rect(_ScreenWidth*0.63f,StartYPos,_ScreenWidth*0.28f,_ScreenHeight*0.08f),GetComponent<CustomizationScript>().AllAppearanceGender[Gender].ClothesPlaces[CurrentClothesPlace].ClothesKinds[i].Name)){
					// Kind 0 in place 0 is applied and saved at once through ChangeItem(0,0,0) and
					// SaveAppearance, with no color step.
					if(CurrentClothesPlace == 0 && i ==0){
						GetComponent<CustomizationScript>().ChangeItem(0,0,0);
						GetComponent<CustomizationScript>().SaveAppearance();
					}else{
						// Any other kind becomes CurrentClothesKind, and its purchase data is
						// loaded before its equipped state is checked.
						CurrentClothesKind=i;
						LoadBoughtClothing(CurrentClothesPlace,CurrentClothesKind);
						
						// HatKind is the default and covers place 0. Places 1 to 3 override it
						// with the shirt, pants or shoes kind. ChangeToSaved then gets 0 if the
						// clicked kind is the equipped one, 1 if the category has owned items, and
						// 2 otherwise.
						int EquippedKind = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.HatKind;
						if(CurrentClothesPlace==1) EquippedKind = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShirtKind;
						if(CurrentClothesPlace==2) EquippedKind = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.PantsKind;
						if(CurrentClothesPlace==3) EquippedKind = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShoesKind;
						if(i==EquippedKind)
							ChangeToSaved(0);
						else if(OwnedInCategoryAmount>0)
							ChangeToSaved(1);
						else
							ChangeToSaved(2);
						// Appends the digit 1 to the current menu number, so 3 becomes 31.
						UpgradeMenu = int.Parse(UpgradeMenu+"1");//Allows us to select colors
					}
				}
				// Each button takes one row of 8% of screen height.
				StartYPos+=_ScreenHeight*0.08f;
			}
			
			ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
		}
	}
	//In the current color string, the index for the chosen color is placed on this exact spot.
	public void ChangeColorString(int spot,int newcol){
		// Splits the comma list and rebuilds it from the first CurrentColorAmounts entries, so
		// CurrentColorString must hold at least that many. For "1,2,3" with spot 1 and newcol 7,
		// the result is "1,7,3". A spot outside the range rebuilds the string unchanged.
		string[] TempColorString = CurrentColorString.Split(","[0]);
		CurrentColorString = NothingString;
		for(int i=0;i<CurrentColorAmounts;i++){
			if(i==spot)
				TempColorString[i]=newcol.ToString();
			if(i!=0)
				CurrentColorString = CurrentColorString +",";
			CurrentColorString = CurrentColorString+TempColorString[i].ToString();
		}
	}
	
	//Determines the amount of materials to use as color in the unique clothing item.
	//We must calculate this first, based on the number of materials that exist in the current item.
	public void GetAmountOfMaterials(){
		// Places 0 to 3 read the renderer from ClothesPlaces. Place 4 reads it from
		// AccessoriesPlaces, indexed by CurrentClothesKind. In both cases the variant is chosen by
		// CurrentShownItem.
		Renderer CurrentMatcher;
		if(CurrentClothesPlace!=4)
			CurrentMatcher = GetComponent<CustomizationScript>().AllAppearanceGender[Gender].ClothesPlaces[CurrentClothesPlace].ClothesKinds[CurrentClothesKind].TextureTypes[CurrentShownItem].GetComponent<Renderer>();
		else
			CurrentMatcher = GetComponent<CustomizationScript>().AllAppearanceGender[Gender].AccessoriesPlaces[CurrentClothesKind].TextureTypes[CurrentShownItem].GetComponent<Renderer>();
			
		int NumMatsOnSpot = CurrentMatcher.sharedMaterials.Length, CurrentColorAmount = 0;
		for(int i=0;i<NumMatsOnSpot;i++){
			string NameMats = CurrentMatcher.sharedMaterials[i].name;
			// The name checks are case-sensitive substring tests. For place 1 with materials Body,
			// ShirtMain and stitch, only ShirtMain counts, giving 1.
			if(NameMats.Contains("Logo") || NameMats.Contains("Body") || (CurrentClothesPlace !=0 && CurrentClothesPlace!=3 && NameMats.Contains("stitch")))//Dont change logos or bodies! Also dont allow stitching to count as a separate color for anything not underwear
				continue;
			CurrentColorAmount++;
		}
		// Only this assignment publishes the count. Until it runs, the other color helpers use
		// whatever count was left from before.
		CurrentColorAmounts = CurrentColorAmount;
	}
	
	/// <summary>
	/// Builds the default list of consecutive indices, one per color slot and capped at four. A
	/// count of 3 gives "1,2,3". A count of 0 or 1 still gives "1".
	/// </summary>
	public void GetStandardColors(){
		CurrentColorString = "1";
		if(CurrentColorAmounts>1)
			CurrentColorString = CurrentColorString+",2";
		if(CurrentColorAmounts>2)
			CurrentColorString = CurrentColorString+",3";
		if(CurrentColorAmounts>3)
			CurrentColorString = CurrentColorString+",4";
	}
	
	#endregion
	
	#region GUIGeneric

	/// <summary>
	/// Draws the four-page how-to viewer. HowToPage 0 means no page image is shown, and 1 to 4
	/// select entries 0 to 3 of HowToPages.
	/// </summary>
	public void GUIHowToPage(){
		GUI.enabled=true;
		ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.03f);
		GUI.Box(new Rect(_ScreenWidth*0.05f,_ScreenHeight*0.12f,_ScreenWidth*0.9f,_ScreenHeight*0.86f), NothingString);
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin,0.022f);
		GUI.skin.box.alignment = TextAnchor.MiddleCenter;
		
		//Close certain tutorial or return back
		if(GUI.Button(new Rect(_ScreenWidth*0.92f,_ScreenHeight*0.09f,_ScreenHeight*0.09f,_ScreenHeight*0.09f),GUIScript.Singleton.BlackClose,GUIStyle.none)){
			// Closing sets the page to 0 and drops all four textures, so they must be assigned
			// again before the viewer shows anything.
			HowToPage=0;
			HowToPages[0]=null;
			HowToPages[1]=null;
			HowToPages[2]=null;
			HowToPages[3]=null;
		}
		
		//Up and down
		if(GUI.Button(new Rect(_ScreenWidth*0.06f,_ScreenHeight*0.49f,_ScreenHeight*0.09f,_ScreenHeight*0.09f),GUIScript.Singleton.WhiteSmallerThan,GUIStyle.none) && HowToPage>1)
			HowToPage--;
		// The arrows keep HowToPage within 1 to 4 once it is inside that range. From 0, the right
		// arrow moves to page 1.
		if(GUI.Button(new Rect(_ScreenWidth*0.94f-_ScreenHeight*0.09f,_ScreenHeight*0.49f,_ScreenHeight*0.09f,_ScreenHeight*0.09f),GUIScript.Singleton.WhiteBiggerThan,GUIStyle.none) && HowToPage<4)
			HowToPage++;
		
		//Shows what page we are on
		Texture2D TempTex = GUIScript.Singleton.CirclePageGrey;
		// Four page dots are drawn, evenly spaced in screen-height units around the center. Only
		// the dot for the current page is yellow.
		if(HowToPage==1)
			TempTex = GUIScript.Singleton.CirclePageYellow;
		GUI.DrawTexture(new Rect(_ScreenWidth*0.5f+_ScreenHeight*-0.078f,_ScreenHeight*0.93f,_ScreenHeight*0.023f,_ScreenHeight*0.023f),TempTex);
		TempTex = GUIScript.Singleton.CirclePageGrey;
		if(HowToPage==2)
			TempTex = GUIScript.Singleton.CirclePageYellow;
		GUI.DrawTexture(new Rect(_ScreenWidth*0.5f+_ScreenHeight*-0.034f,_ScreenHeight*0.93f,_ScreenHeight*0.023f,_ScreenHeight*0.023f),TempTex);
		TempTex = GUIScript.Singleton.CirclePageGrey;
		if(HowToPage==3)
			TempTex = GUIScript.Singleton.CirclePageYellow;
		GUI.DrawTexture(new Rect(_ScreenWidth*0.5f+_ScreenHeight*0.01f,_ScreenHeight*0.93f,_ScreenHeight*0.023f,_ScreenHeight*0.023f),TempTex);
		TempTex = GUIScript.Singleton.CirclePageGrey;
		if(HowToPage==4)
			TempTex = GUIScript.Singleton.CirclePageYellow;
		GUI.DrawTexture(new Rect(_ScreenWidth*0.5f+_ScreenHeight*0.054f,_ScreenHeight*0.93f,_ScreenHeight*0.023f,_ScreenHeight*0.023f),TempTex);
		
		// The tutorial button only sets ShowPlayTutorial to 2.
		if(GUI.Button(new Rect(_ScreenWidth*0.4f,_ScreenHeight*0.83f,_ScreenWidth*0.2f,_ScreenHeight*0.08f),"Play Tutorial"))
			ShowPlayTutorial=2;

		//General size divider
		float YForHowTo = _ScreenHeight*0.11f+(_ScreenHeight*0.73f)*0.5f-(_ScreenWidth*0.68f)*0.25f;
		float XForHowTo = _ScreenWidth*0.16f;
		float HeightForHowTo = (_ScreenWidth*0.68f)*0.5f;
		float WidthForHowTo = _ScreenWidth*0.68f;
		// The page image is laid out at a 2:1 width to height ratio, sized from 68% of screen
		// width. On wide screens, where half of that would be taller than 68% of screen height, it
		// is sized from height instead and centered. For example, at 1920x1080, 652.8 is greater
		// than 734.4 is false, so the width-based layout is used.
		if(HeightForHowTo>_ScreenHeight*0.68f){
			HeightForHowTo=_ScreenHeight*0.68f;
			WidthForHowTo = (_ScreenHeight*0.68f)*2;
			YForHowTo = _ScreenHeight*0.14f;
			// Centers the 2:1 image, which is 1.36 times screen height wide in this case. At
			// 1000x400, 340 exceeds 272, so the image is 544 by 272 at x = 228.
			XForHowTo = _ScreenWidth*0.5f - _ScreenHeight*0.68f;
		}
		
		// Only the current page's image is drawn, so a page whose texture was cleared by closing
		// shows nothing.
		if(HowToPage==1)
			GUI.DrawTexture(new Rect(XForHowTo,YForHowTo,WidthForHowTo,HeightForHowTo),HowToPages[0]);
		if(HowToPage==2)
			GUI.DrawTexture(new Rect(XForHowTo,YForHowTo,WidthForHowTo,HeightForHowTo),HowToPages[1]);
		if(HowToPage==3)
			GUI.DrawTexture(new Rect(XForHowTo,YForHowTo,WidthForHowTo,HeightForHowTo),HowToPages[2]);
		if(HowToPage==4)
			GUI.DrawTexture(new Rect(XForHowTo,YForHowTo,WidthForHowTo,HeightForHowTo),HowToPages[3]);
	}
	#endregion
}
