/*
 * Draws an immediate-mode GUI panel for browsing one clothing or accessory item: switching its
 * type, its color slots and its logo, and then buying, equipping, unequipping or accepting it. The
 * file also draws the price tag, the not-enough-coins dialog and the tutorial prompt. Each control
 * edits MenuScript fields such as CurrentShownItem, CurrentColorString, CurrentLogo and
 * OwnThisItem. It pushes each change to the CustomizationScript on the same GameObject and then
 * calls CheckIfOwned, so ownership and cost follow what is shown. Many handled clicks return at
 * once, and the rest is drawn next pass with the new state; GUI.enabled and GUI.skin are global,
 * so they are saved and restored around changes.
 */
using UnityEngine;
using UnityScript.Lang;
using System;
using Boo.Lang;

public partial class MenuScript : MonoBehaviour
{
	public virtual void GUICreateItem()
	{
		// GUI.enabled is saved because the outer arrows are disabled when OwnedInCategoryAmount is
		// zero; it is restored before the panel so only those arrows are greyed out.
		bool OldState=GUI.enabled;
		ClothesKindClass CurKind;
		// A CurrentClothesPlace of 4 selects from AccessoriesPlaces, indexed by
		// CurrentClothesKind; any other place reads ClothesPlaces[place].ClothesKinds[kind].
		if ( CurrentClothesPlace != 4 ) CurKind = ( GetComponent(typeof(CustomizationScript)) as CustomizationScript ).AllAppearanceGender[Gender].ClothesPlaces[CurrentClothesPlace].ClothesKinds[CurrentClothesKind];
		else CurKind = ( GetComponent(typeof(CustomizationScript)) as CustomizationScript ).AllAppearanceGender[Gender].AccessoriesPlaces[CurrentClothesKind];
		// CurrentColorString holds comma-separated color indices, one per color slot; "3,12" gives
		// ShowColorNumber {3, 12}, and ChangeColorString writes edits back into it.
		string[] ColorNumber = CurrentColorString.Split(","[0]);
		int[] ShowColorNumber = new int[ColorNumber.Length];
		for ( int i=0; i<ColorNumber.Length; i++ ) ShowColorNumber[i]= UnityBuiltins.parseInt(ColorNumber[i]);
		if ( OwnedInCategoryAmount == 0 ) GUI.enabled = false;
		// The outer arrows step through the category via ChangeToNext; because of the else chain,
		// the panel is not drawn on a pass where one of them was clicked.
		if ( GUI.Button (new Rect (_ScreenWidth*0.01f,_ScreenHeight*0.5f,_ScreenWidth*0.08f,_ScreenWidth*0.08f), GUIScript.Singleton.WhiteSmallerThan, GUIStyle.none)) ChangeToNext(-1); 
		else if ( GUI.Button (new Rect (_ScreenWidth*0.37f,_ScreenHeight*0.5f,_ScreenWidth*0.08f,_ScreenWidth*0.08f), GUIScript.Singleton.WhiteBiggerThan, GUIStyle.none)) ChangeToNext(1); 
		else
		{
			GUI.enabled = OldState;
			int ClothingTypesLength;
			if ( CurrentClothesPlace != 4 ) ClothingTypesLength = ( GetComponent(typeof(CustomizationScript)) as CustomizationScript ).AllAppearanceGender[Gender].ClothesPlaces[CurrentClothesPlace].ClothesKinds[CurrentClothesKind].TextureTypes.Length;
			else
			{
				ClothingTypesLength = ( GetComponent(typeof(CustomizationScript)) as CustomizationScript ).AllAppearanceGender[Gender].AccessoriesPlaces[CurrentClothesKind].TextureTypes.Length;
				// Accessory cycling below starts at index 1, never 0, so one fewer type is
				// counted; an accessory with 2 texture types therefore shows no type row.
				ClothingTypesLength--;
			}
			float BoxY = _ScreenHeight*0.32f;
			float BoxHeight = _ScreenHeight*0.04f;
			// The type-name row only appears with more than one selectable type; the box then
			// starts higher and grows by 0.1 screen height to hold it.
			if ( ClothingTypesLength > 1 )	
			{
				BoxY = _ScreenHeight*0.22f;
				BoxHeight+=_ScreenHeight*0.1f;
			}
			
			int ShowColorAmount = CurrentColorAmounts;
			if ( CurKind.CanHaveLogo[CurrentShownItem] ) ShowColorAmount+=1;
			
			// Each color slot and the optional logo row adds 0.13 screen height. For example, at
			// height 1000 with a type row, 2 colors and a logo: BoxY 220, height 40+100+390-30 =
			// 500.
			BoxHeight+=(_ScreenHeight*0.13f)*ShowColorAmount;
			BoxHeight-=_ScreenHeight*0.03f;
			GUI.Box (new Rect (_ScreenWidth*0.45f,BoxY,_ScreenWidth*0.52f,BoxHeight), NothingString);
			if ( ClothingTypesLength > 1 )	
			{
				ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.03f);
				GUI.Label (new Rect (_ScreenWidth*0.53f,_ScreenHeight*0.23f,_ScreenWidth*0.36f,_ScreenHeight*0.08f), CurKind.TypeNames[CurrentShownItem]);
				ChangeSkin(GUIScript.Singleton.MyGUISkin,0.03f);
				// The left arrow wraps from the first selectable index (0, or 1 for accessories)
				// to TextureTypes.Length-1; for example, an accessory with 4 types goes from 1 to
				// 3.
				if ( GUI.Button (new Rect (_ScreenWidth*0.53f,_ScreenHeight*0.23f,_ScreenWidth*0.05f,_ScreenWidth*0.05f), GUIScript.Singleton.WhiteSmallerThan, GUIStyle.none)) 
				{
					int StartNr = 0;
					if ( CurrentClothesPlace == 4 ) StartNr = 1;
					if ( CurrentShownItem <= StartNr) 
					{
						int HowMany;
						if ( CurrentClothesPlace != 4 ) HowMany = ( GetComponent(typeof(CustomizationScript)) as CustomizationScript ).AllAppearanceGender[Gender].ClothesPlaces[CurrentClothesPlace].ClothesKinds[CurrentClothesKind].TextureTypes.Length-1;
						else HowMany = ( GetComponent(typeof(CustomizationScript)) as CustomizationScript ).AllAppearanceGender[Gender].AccessoriesPlaces[CurrentClothesKind].TextureTypes.Length-1;
						CurrentShownItem=HowMany;
					}
					else CurrentShownItem-=1;
					(GetComponent(typeof(CustomizationScript)) as CustomizationScript).ChangeItem (CurrentClothesPlace, CurrentClothesKind, CurrentShownItem);
					GetAmountOfMaterials ();
					GetStandardColors ();
					(GetComponent(typeof(CustomizationScript)) as CustomizationScript).ChangeItemColor (CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);
					CurrentLogo = 0;
					(GetComponent(typeof(CustomizationScript)) as CustomizationScript).ChangeLogo (CurrentClothesPlace, CurrentLogo);
					CheckIfOwned ();
					return;
				}
				else if ( GUI.Button (new Rect (_ScreenWidth*0.84f,_ScreenHeight*0.23f,_ScreenWidth*0.05f,_ScreenWidth*0.05f), GUIScript.Singleton.WhiteBiggerThan, GUIStyle.none)) 
				{
					int HowMany;
					if ( CurrentClothesPlace != 4 ) HowMany = ( GetComponent(typeof(CustomizationScript)) as CustomizationScript ).AllAppearanceGender[Gender].ClothesPlaces[CurrentClothesPlace].ClothesKinds[CurrentClothesKind].TextureTypes.Length-1;
					else HowMany = ( GetComponent(typeof(CustomizationScript)) as CustomizationScript ).AllAppearanceGender[Gender].AccessoriesPlaces[CurrentClothesKind].TextureTypes.Length-1;
					// The right arrow wraps from the last index back to StartNr, mirroring the
					// left arrow.
					if ( CurrentShownItem < HowMany ) CurrentShownItem+=1;
					else 
					{
						int StartNr = 0;
						if ( CurrentClothesPlace == 4 ) StartNr = 1;
						CurrentShownItem=StartNr;
					}
					(GetComponent(typeof(CustomizationScript)) as CustomizationScript).ChangeItem (CurrentClothesPlace, CurrentClothesKind, CurrentShownItem);
					GetAmountOfMaterials ();
					GetStandardColors ();
					(GetComponent(typeof(CustomizationScript)) as CustomizationScript).ChangeItemColor (CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);
					CurrentLogo = 0;
					(GetComponent(typeof(CustomizationScript)) as CustomizationScript).ChangeLogo (CurrentClothesPlace, CurrentLogo);
					CheckIfOwned ();
					return;
				}
			}
			
			int Cost;
			// Cost is 0 once OwnThisItem is above zero; otherwise it is the Price of the current
			// kind, from AccessoriesPlaces for place 4.
			if ( OwnThisItem > 0 ) Cost = 0; else if ( CurrentClothesPlace != 4 ) Cost = (GetComponent(typeof(CustomizationScript)) as CustomizationScript ).AllAppearanceGender[Gender].ClothesPlaces[CurrentClothesPlace].ClothesKinds[CurrentClothesKind].Price; else Cost = (GetComponent(typeof(CustomizationScript)) as CustomizationScript ).AllAppearanceGender[Gender].AccessoriesPlaces[CurrentClothesKind].Price;
			ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.03f);
			BoxY = _ScreenHeight*0.35f;
			
			// One row is drawn per color slot, counted by CurrentColorAmounts, with rows stepped
			// 0.13 screen height apart.
			for ( int i=0; i<CurrentColorAmounts; i++ )
			{
				// RepeatButton reports true every pass while held; the LastChangeTime check lets
				// at most one step through per 0.2 seconds, about five per second.
				if ( GUI.RepeatButton (new Rect (_ScreenWidth*0.45f,BoxY,_ScreenWidth*0.05f,_ScreenWidth*0.05f), GUIScript.Singleton.WhiteSmallerThan, GUIStyle.none) && ( Time.time > ( LastChangeTime + 0.2f ) ) )
				{
					LastChangeTime = Time.time;
					ShowColorNumber[i]=ShowColorNumber[i]-1;
					// Stepping below 0 wraps to the last color: with 20 colors, -1 becomes 19.
					if ( ShowColorNumber[i] < 0 ) ShowColorNumber[i]+=(GetComponent(typeof(CustomizationScript)) as CustomizationScript ).AllColorTextures.Length;
					ChangeColorString(i,ShowColorNumber[i]);
					(GetComponent(typeof(CustomizationScript)) as CustomizationScript).ChangeItemColor (CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);
					CheckIfOwned ();
					return;
				}
				else if ( GUI.RepeatButton (new Rect (_ScreenWidth*0.92f,BoxY,_ScreenWidth*0.05f,_ScreenWidth*0.05f), GUIScript.Singleton.WhiteBiggerThan, GUIStyle.none) && ( Time.time > ( LastChangeTime + 0.2f ) ) )
				{
					LastChangeTime = Time.time;
					ShowColorNumber[i]=ShowColorNumber[i]+1;
					if ( ShowColorNumber[i] >= (GetComponent(typeof(CustomizationScript)) as CustomizationScript ).AllColorTextures.Length ) ShowColorNumber[i]=ShowColorNumber[i]-(GetComponent(typeof(CustomizationScript)) as CustomizationScript ).AllColorTextures.Length;
					ChangeColorString(i,ShowColorNumber[i]);
					(GetComponent(typeof(CustomizationScript)) as CustomizationScript).ChangeItemColor (CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);
					CheckIfOwned ();
					return;
				}
				// AllColorTextures[0] frames the middle swatch. Swatch 3 sits at 0.51+3*0.05857 =
				// 0.68571 width; the frame starts 0.005 earlier and is 0.01 larger, so it borders
				// the swatch by 0.005 on each side.
				GUI.DrawTexture (new Rect (_ScreenWidth*0.68071f,BoxY-_ScreenWidth*0.005f,_ScreenWidth*0.05857f,_ScreenWidth*0.05857f), (GetComponent(typeof(CustomizationScript)) as CustomizationScript ).AllColorTextures[0]);
				float NewX = _ScreenWidth*0.51f;
				for ( int n=0;n<7;n++ )
				{
					float Size = _ScreenWidth*0.04857f;
					// Seven swatches show offsets -3 to +3 around the current color, wrapped once;
					// with 20 colors and current 1, n=0 gives -2, which becomes 18.
					int FinalNumber = ShowColorNumber[i]+n-3;
					if ( FinalNumber >= (GetComponent(typeof(CustomizationScript)) as CustomizationScript ).AllColorTextures.Length ) FinalNumber-=(GetComponent(typeof(CustomizationScript)) as CustomizationScript ).AllColorTextures.Length;
					else if ( FinalNumber < 0 ) FinalNumber+=(GetComponent(typeof(CustomizationScript)) as CustomizationScript ).AllColorTextures.Length;
					// Each swatch is an invisible button; unlike the arrows it does not return, so
					// the remaining swatches this pass still use the pre-click value.
					if ( GUI.Button (new Rect (NewX,BoxY,Size,Size), NothingString, GUIStyle.none)) 
					{
						ShowColorNumber[i]=FinalNumber;
						ChangeColorString(i,ShowColorNumber[i]);
						(GetComponent(typeof(CustomizationScript)) as CustomizationScript).ChangeItemColor (CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);
						CheckIfOwned ();
					}
					GUI.DrawTexture (new Rect (NewX,BoxY,Size,Size), (GetComponent(typeof(CustomizationScript)) as CustomizationScript).AllColorTextures[FinalNumber]);
					NewX+= Size+(_ScreenWidth*0.01f);
				}
				BoxY+=_ScreenHeight*0.13f;
			}
			
			// The logo row repeats the color-row pattern over ShirtLogoMiniatures. Its two arrows
			// are separate ifs that do not return, and the shared 0.2 second throttle stops both
			// from firing in one pass.
			if ( CurKind.CanHaveLogo[CurrentShownItem] )
			{
				if ( GUI.RepeatButton (new Rect (_ScreenWidth*0.45f,BoxY,_ScreenWidth*0.05f,_ScreenWidth*0.05f), GUIScript.Singleton.WhiteSmallerThan, GUIStyle.none) && ( Time.time > ( LastChangeTime + 0.2f ) ) )
				{
					LastChangeTime = Time.time;
					CurrentLogo-=1;
					// Stepping below 0 wraps CurrentLogo to the last miniature.
					if ( CurrentLogo < 0 ) CurrentLogo=(GetComponent(typeof(CustomizationScript)) as CustomizationScript ).ShirtLogoMiniatures.Length-1;
					(GetComponent(typeof(CustomizationScript)) as CustomizationScript).ChangeLogo (CurrentClothesPlace, CurrentLogo);
					CheckIfOwned ();
				}
				if ( GUI.RepeatButton (new Rect (_ScreenWidth*0.92f,BoxY,_ScreenWidth*0.05f,_ScreenWidth*0.05f), GUIScript.Singleton.WhiteBiggerThan, GUIStyle.none) && ( Time.time > ( LastChangeTime + 0.2f ) ) )
				{
					LastChangeTime = Time.time;
					CurrentLogo+=1;
					if ( CurrentLogo >= (GetComponent(typeof(CustomizationScript)) as CustomizationScript ).ShirtLogoMiniatures.Length ) CurrentLogo=0;
					(GetComponent(typeof(CustomizationScript)) as CustomizationScript).ChangeLogo (CurrentClothesPlace, CurrentLogo);
					CheckIfOwned ();
				}
					
				GUI.DrawTexture (new Rect (_ScreenWidth*0.68071f,BoxY-_ScreenWidth*0.005f,_ScreenWidth*0.05857f,_ScreenWidth*0.05857f), (GetComponent(typeof(CustomizationScript)) as CustomizationScript).AllColorTextures[0]);
				float NewX = _ScreenWidth*0.51f;
				for ( int n=0;n<7;n++ )
				{
					float Size = _ScreenWidth*0.04857f;
					int FinalNumber = CurrentLogo+n-3;
					if ( FinalNumber >= (GetComponent(typeof(CustomizationScript)) as CustomizationScript ).ShirtLogoMiniatures.Length ) FinalNumber-=(GetComponent(typeof(CustomizationScript)) as CustomizationScript ).ShirtLogoMiniatures.Length;
					else if ( FinalNumber < 0 ) FinalNumber+=(GetComponent(typeof(CustomizationScript)) as CustomizationScript ).ShirtLogoMiniatures.Length;
					if ( GUI.Button (new Rect (NewX,BoxY,Size,Size), NothingString, GUIStyle.none)) 
					{
						CurrentLogo = FinalNumber;
						(GetComponent(typeof(CustomizationScript)) as CustomizationScript).ChangeLogo (CurrentClothesPlace, CurrentLogo);
						CheckIfOwned ();
					}
					GUI.DrawTexture (new Rect (NewX,BoxY,Size,Size), (GetComponent(typeof(CustomizationScript)) as CustomizationScript).ShirtLogoMiniatures[FinalNumber]);
					NewX+= Size+(_ScreenWidth*0.01f);
				}
				BoxY+=_ScreenHeight*0.13f;
			}
				
			ChangeSkin(GUIScript.Singleton.MyGUISkin2,0.025f);
			// When the character's Money equals -9999, only an Accept button is shown. It applies
			// and saves the appearance, switches UpgradeMenu to 115 for accessories or 11
			// otherwise, and moves Model to CustCharacterPosition.
			if ( SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money == -9999 ) 
			{
				if ( GUI.Button (new Rect (_ScreenWidth*0.755f,_ScreenHeight*0.87f,_ScreenWidth*0.115f,_ScreenHeight*0.08f), "Accept"))
				{
					(GetComponent(typeof(CustomizationScript)) as CustomizationScript).ChangeItem (CurrentClothesPlace, CurrentClothesKind, CurrentShownItem);
					(GetComponent(typeof(CustomizationScript)) as CustomizationScript).ChangeItemColor (CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);
					(GetComponent(typeof(CustomizationScript)) as CustomizationScript).SaveAppearance();
					if ( CurrentClothesPlace == 4 ) 
					{
						UpgradeMenu=115;
					}
					else 
					{
						UpgradeMenu = 11;
					}
					Model.position = CustCharacterPosition.position;
					Model.rotation = CustCharacterPosition.rotation;
				}
				GUI.enabled = true;
			}
			else
			{
				// Later checks override earlier ones: OwnThisItem 1 gives Equip, and 2 gives
				// Unequip for accessories but disables the button for clothing. FreeClothingReward
				// replaces the label last, though a disabled state stays disabled.
				string DisplayString = "Buy";
				if ( OwnThisItem == 1 ) DisplayString = "Equip";
				if ( OwnThisItem == 2 && CurrentClothesPlace == 4 ) DisplayString = "Unequip";
				if ( OwnThisItem == 2 && CurrentClothesPlace != 4 ) GUI.enabled = false;
				if ( FreeClothingReward ) DisplayString = "Free";
				if ( GUI.Button (new Rect (_ScreenWidth*0.755f,_ScreenHeight*0.87f,_ScreenWidth*0.115f,_ScreenHeight*0.08f), DisplayString))
				{
					if ( DisplayString == "Free")
					{
						FreeClothingReward = false;
						// Purchase records are "kind:item:colors:logo" followed by ";" and
						// appended to BoughtClothing for this place; for example, "2:5:3,12:0;".
						AboutToBuy = CurrentClothesKind+":"+CurrentShownItem+":"+CurrentColorString+":"+CurrentLogo;
						SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtClothing[CurrentClothesPlace]+=(AboutToBuy+";");
						(GetComponent(typeof(CustomizationScript)) as CustomizationScript).SaveAppearance();
						CurrentShownColor=0;
						UpgradeLine=0;
						// A free reward ends the session directly: the model returns to
						// MenuPosition, plays Sit, and the upgrade menu closes.
						Model.position = MenuPosition.position;
						Model.rotation = MenuPosition.rotation;
						Model.GetComponent<Animator>().Play("Sit");
						UpgradeMenu=0;
						InUpgradeMenu=false;
						return;
					}
					else if ( DisplayString == "Buy" )
					{
						// Buy charges and records nothing here; it stores the price and the record
						// string, and sets ShowBuy to 2 for accessories or 1 otherwise.
						AboutToBuyPrice = Cost;
						AboutToBuy = CurrentClothesKind+":"+CurrentShownItem+":"+CurrentColorString+":"+CurrentLogo;
						if ( CurrentClothesPlace == 4 ) ShowBuy = 2 ;else ShowBuy = 1;
					}
					else if ( DisplayString == "Equip" )
					{
						(GetComponent(typeof(CustomizationScript)) as CustomizationScript).ChangeItem (CurrentClothesPlace, CurrentClothesKind, CurrentShownItem);
						(GetComponent(typeof(CustomizationScript)) as CustomizationScript).ChangeItemColor (CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);
						(GetComponent(typeof(CustomizationScript)) as CustomizationScript).SaveAppearance();
						if ( CurrentClothesPlace == 4 ) 
						{
							UpgradeMenu=115;
						}
						else 
						{
							UpgradeMenu = 11;
						}
						Model.position = CustCharacterPosition.position;
						Model.rotation = CustCharacterPosition.rotation;
						
					}
					else if ( DisplayString == "Unequip" )
					{
						// The Unequip label only arises for place 4, where the item resets to
						// index 0, the index that type cycling skips, and the appearance is saved.
						if ( CurrentClothesPlace == 4 ) 
						{
							CurrentShownItem = 0;
							(GetComponent(typeof(CustomizationScript)) as CustomizationScript).ChangeItem (CurrentClothesPlace, CurrentClothesKind, CurrentShownItem);
							(GetComponent(typeof(CustomizationScript)) as CustomizationScript).SaveAppearance();
						}
						if ( CurrentClothesPlace == 4 ) 
						{
							UpgradeMenu=115;
						}
						else 
						{
							UpgradeMenu = 11;
						}
						Model.position = CustCharacterPosition.position;
						Model.rotation = CustCharacterPosition.rotation;
					}
				} 
				ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
				// The price is hidden while a free reward is pending; GUI.enabled is reset because
				// the action button may have disabled it.
				if ( !FreeClothingReward ) ShowPrice(Cost);
				GUI.enabled = true;
				ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
			}
		}
	}
	
	/// <summary>
	/// Draws nothing when Money is -9999 or price is not positive. GUI.enabled is forced on so the
	/// price is never greyed out, and both the skin and the enabled state are restored on exit.
	/// </summary>
	public virtual void ShowPrice(int price)
	{
		if ( SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money == -9999 ) return;
		bool OldState = GUI.enabled;
		GUISkin OldSkin = GUI.skin;
		ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
		GUI.enabled = true;
		if ( price > 0 )
		{
			ChangeSkin(GUIScript.Singleton.MyGUISkin3,0.025f);
			Color OldColor = GUI.color;
			GUI.color = Color.red;
			GUI.skin.label.alignment = TextAnchor.UpperLeft;
			// The price is drawn in red with a minus sign and "n0" grouping, so 1500 shows as
			// "-1,500" where the culture groups with commas.
			GUI.Label (new Rect (_ScreenWidth*0.555f,_ScreenHeight*0.04f,_ScreenWidth*0.15f,_ScreenHeight*0.08f), "-"+price.ToString("n0"));
			GUI.skin.label.alignment = TextAnchor.UpperCenter;
			GUI.color = OldColor;
		}
		GUI.skin = OldSkin;
		GUI.enabled=OldState;
	}
	
	public virtual void CalculateMissingMoney(int price)
	{
		// Picks which coin pack to offer from the shortfall: price 30000 against 5000 coins leaves
		// 25000 missing, giving tier 2. A shortfall under 10000, including a negative one, gives
		// tier 0.
		int MissingMoney = price-SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money;
		
		if ( MissingMoney < 10000 ) NeededIAPToBuy = 0;	
		else if ( MissingMoney < 22000 ) NeededIAPToBuy = 1;
		else NeededIAPToBuy = 2;
	}
	
	/// <summary>
	/// Shows a title and a centered message. The label alignment is saved and restored so other
	/// labels on this skin are unaffected.
	/// </summary>
	public virtual void CantBuyBox(string title, string str)
	{
		ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.035f);
		GUI.Label (new Rect (_ScreenWidth*0.3f,_ScreenHeight*0.32f,_ScreenWidth*0.4f,_ScreenHeight*0.41f), title);
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin6,0.025f);
		TextAnchor HoldAnchor = GUI.skin.label.alignment;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.Label (new Rect (_ScreenWidth*0.29f,_ScreenHeight*0.38f,_ScreenWidth*0.42f,_ScreenHeight*0.32f), str);
		GUI.skin.label.alignment = HoldAnchor;
		ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
		
		// The exact title "Not Enough Coins" swaps the single Okay button for a coin-pack offer
		// and a rewarded-ad offer.
		if ( title == "Not Enough Coins" )
		{
			string DrawString = "10.000 coins";
			if ( NeededIAPToBuy == 1 ) DrawString = "22.000 coins";
			if ( NeededIAPToBuy == 2 ) DrawString = "50.000 coins";
			// The pack label gets the store price for the chosen tier on a second line, taken from
			// IAPPrices at index NeededIAPToBuy.
			DrawString+="\r\n"+IAPPrices[NeededIAPToBuy];
			// An empty or null first price disables the pack button and replaces its label.
			// GUI.enabled is turned back on after the icon and label are drawn.
			if ( IAPPrices[0] == string.Empty || IAPPrices[0] == null )
			{
				DrawString="IAP Not Available";
				GUI.enabled = false;
			}
			ChangeSkin(GUIScript.Singleton.MyGUISkin2,0.025f);
			// The button has no text; the icon and label are drawn after it so they appear on top.
			// A click sends the tier's message to the GameObject named "IAP" and closes the
			// dialog.
			if ( GUI.Button(new Rect(_ScreenWidth*0.29f,_ScreenHeight*0.69f,_ScreenWidth*0.2f,_ScreenHeight*0.1f), ""))
			{
				if ( NeededIAPToBuy == 0 ) GameObject.Find("IAP").SendMessage("BuySmallGold");
				if ( NeededIAPToBuy == 1 ) GameObject.Find("IAP").SendMessage("BuyMediumGold");
				if ( NeededIAPToBuy == 2 ) GameObject.Find("IAP").SendMessage("BuyBigGold");
				ShowBuy = 0;
			} 
			ChangeSkin(GUIScript.Singleton.MyGUISkin4,0.021f);
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.DrawTexture (new Rect (_ScreenWidth*0.29f,_ScreenHeight*0.69f,_ScreenHeight*0.1f,_ScreenHeight*0.1f), GUIScript.Singleton.IAP);
			GUI.Label (new Rect (_ScreenWidth*0.29f+_ScreenHeight*0.09f,_ScreenHeight*0.69f,_ScreenWidth*0.2f-_ScreenHeight*0.09f,_ScreenHeight*0.1f), DrawString);
			GUI.enabled = true;
			
			ChangeSkin(GUIScript.Singleton.MyGUISkin2,0.025f);
			// The ad button closes the dialog and sets RewardedAdKind to 1 before calling
			// ShowRewardedAd.
			if ( GUI.Button(new Rect(_ScreenWidth*0.51f,_ScreenHeight*0.69f,_ScreenWidth*0.2f,_ScreenHeight*0.1f), ""))
			{
				ShowBuy = 0;
				RewardedAdKind = 1;
				ShowRewardedAd();
			}
			ChangeSkin(GUIScript.Singleton.MyGUISkin4,0.021f);
			GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			GUI.DrawTexture (new Rect (_ScreenWidth*0.51f+_ScreenHeight*0.01f,_ScreenHeight*0.69f,_ScreenHeight*0.1f,_ScreenHeight*0.1f), GUIScript.Singleton.RewardDoubleIcon);
			GUI.Label (new Rect (_ScreenWidth*0.51f+_ScreenHeight*0.11f,_ScreenHeight*0.69f,_ScreenWidth*0.2f,_ScreenHeight*0.1f), " + 60 coins");
			
			ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
		}
		else 
		{
			if ( GUI.Button(new Rect(_ScreenWidth*0.405f,_ScreenHeight*0.69f,_ScreenWidth*0.19f,_ScreenHeight*0.08f), "Okay"))
			{
				ShowBuy = 0;
			}
		}
	}
	
	/// <summary>
	/// ShowPlayTutorial selects the variant: 1 asks before playing, and 2 asks with a different
	/// wording. The close button and the 2-variant No just reset it to 0.
	/// </summary>
	public virtual void ShowTutorialBox()
	{
		GUI.enabled = true;
		ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.025f);
		GUI.Box (new Rect (_ScreenWidth*0.35f,_ScreenHeight*0.3f,_ScreenWidth*0.3f,_ScreenHeight*0.5f), NothingString );
		if ( GUI.Button(new Rect(_ScreenWidth*0.62f,_ScreenHeight*0.27f,_ScreenHeight*0.09f,_ScreenHeight*0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
		{
			ShowPlayTutorial = 0;
		}
		ChangeSkin(GUIScript.Singleton.MyGUISkin5,0.035f);
		GUI.Label (new Rect (_ScreenWidth*0.35f,_ScreenHeight*0.32f,_ScreenWidth*0.3f,_ScreenHeight*0.41f), "Tutorial");
		
		string ShowString = "Would you like to play the tutorial first, to learn the basics of the game?";
		if ( ShowPlayTutorial == 2 ) ShowString = "Would you like to play the tutorial, to learn the basics of the game?";
		
		ChangeSkin(GUIScript.Singleton.MyGUISkin6,0.025f);
		TextAnchor HoldAnchor = GUI.skin.label.alignment;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.Label (new Rect (_ScreenWidth*0.37f,_ScreenHeight*0.38f,_ScreenWidth*0.26f,_ScreenHeight*0.32f), ShowString);
		GUI.skin.label.alignment = HoldAnchor;
		ChangeSkin(GUIScript.Singleton.MyGUISkin,0.025f);
		
		if ( GUI.Button(new Rect(_ScreenWidth*0.355f,_ScreenHeight*0.69f,_ScreenWidth*0.14f,_ScreenHeight*0.08f), "Yes"))
		{
			// Yes stores the shown map and game mode in PlayerPrefs. It then loads map ShownMap+1
			// with a last argument of 1 for variant 1, or 2 otherwise.
			PlayerPrefs.SetInt("LastPlayedMap", ShownMap);
			PlayerPrefs.SetInt("LastPlayedMode", CurrentGameMode );
			if ( ShowPlayTutorial == 1 ) LoadMap(ShownMap+1+0, 1);
			else LoadMap(ShownMap+1+0, 2);
		}
		if ( GUI.Button(new Rect(_ScreenWidth*0.505f,_ScreenHeight*0.69f,_ScreenWidth*0.14f,_ScreenHeight*0.08f), "No"))
		{
			// In variant 1, No still records the map and mode and loads the map with a last
			// argument of 0; in other variants it only closes the box.
			if ( ShowPlayTutorial == 1 ) 	
			{
				PlayerPrefs.SetInt("LastPlayedMap", ShownMap);
				PlayerPrefs.SetInt("LastPlayedMode", CurrentGameMode );
				LoadMap(ShownMap+1+0, 0);
			}
			else ShowPlayTutorial = 0;
		}
	}
}
