public partial class MenuScript : UnityEngine.MonoBehaviour
{
    public virtual void GUIChallenges()
    {
        UnityEngine.GUI.enabled = true;
        // The scrollbar and its thumb are sized from screen height, like the rest of the layout,
        // so they keep their proportions on any resolution.
        GUIScript.Singleton.MyGUISkin.verticalScrollbarThumb.fixedWidth = _ScreenHeight * 0.05f;
        GUIScript.Singleton.MyGUISkin.verticalScrollbar.fixedWidth = _ScreenHeight * 0.05f;
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, _ScreenWidth, _ScreenHeight), GUIScript.Singleton.GrayOverlay);
        ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
        UnityEngine.GUI.Box(new UnityEngine.Rect(_ScreenWidth * 0.225f, _ScreenHeight * 0.2f, _ScreenWidth * 0.55f, _ScreenHeight * 0.65f), NothingString);
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(_ScreenWidth * 0.28f, _ScreenHeight * 0.33f, _ScreenHeight * 0.003f, _ScreenHeight * 0.44f), GUIScript.Singleton.WhiteLine);
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(_ScreenWidth * 0.72f, _ScreenHeight * 0.33f, _ScreenHeight * 0.003f, _ScreenHeight * 0.44f), GUIScript.Singleton.WhiteLine);
        UnityEngine.GUI.Label(new UnityEngine.Rect(_ScreenWidth * 0.285f, _ScreenHeight * 0.22f, _ScreenWidth * 0.43f, _ScreenHeight * 0.08f), "Challenges");
        ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.02f);
        // GUI.skin is shared by every later GUI call. The label alignment is saved here and
        // restored after the loop so that labels drawn elsewhere don't inherit UpperCenter or
        // UpperRight.
        UnityEngine.TextAnchor previousAlignment = UnityEngine.GUI.skin.label.alignment;
        UnityEngine.GUI.skin.label.alignment = UnityEngine.TextAnchor.UpperCenter;
        float posY = _ScreenHeight * 0.31f;
        float spaceY = _ScreenHeight * 0.01f;
        // Draws five rows per page.
        for (int i = 0; i < 5; i++)
        {
            // Maps a row on the current page to its challenge index. For example, page 1, row 2
            // gives 2 + 1*5 = 7. The index is used in AllDifferentChallenges, ChallengeVals and
            // the saved Challenges array, so all three must hold entries for every index the pager
            // can reach.
            int realVal = i + (CurrentShownItem * 5);
            string addText = ChallengesScript.Singleton.AllDifferentChallenges[realVal].Text;
            int textVal = 0;
            bool fullChallenge = false;
            // ChallengeVals holds the tier reached for each challenge. Once it reaches the number
            // of target tiers, every tier is done and the row is drawn as complete.
            if (ChallengeVals[realVal] >= ChallengesScript.Singleton.AllDifferentChallenges[realVal].Numbers.Length)
            {
                fullChallenge = true;
            }
            int nextPriceVal = 0;
            if (!fullChallenge)
            {
                // Reads the target and reward of the tier currently being worked on. Price is
                // indexed with the same tier value as Numbers.
                textVal = ChallengesScript.Singleton.AllDifferentChallenges[realVal].Numbers[ChallengeVals[realVal]];
                nextPriceVal = ChallengesScript.Singleton.AllDifferentChallenges[realVal].Price[ChallengeVals[realVal]];
                // The challenge text carries an "xxx" placeholder, which is filled with the target
                // in "n0" format: thousands separators and no decimals, so 10000 shows as 10,000
                // in cultures that use a comma.
                addText = addText.Replace("xxx", textVal.ToString("n0"));
                string savedVal = NothingString;
                // Saved progress for challenges 3 to 7 is shown with one decimal ("F1", so 4 shows
                // as 4.0). Every other challenge shows a whole number with separators.
                if ((realVal >= 3) && (realVal <= 7))
                {
                    savedVal = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Challenges[realVal].ToString("F1");
                }
                else
                {
                    savedVal = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Challenges[realVal].ToString("n0");
                }
                // Appends the progress fraction, for example " (3,200/10,000)".
                addText = addText + " (" + savedVal + "/" + textVal.ToString("n0") + ")";
                // An incomplete row gets an empty checkbox and a white money icon beside its
                // price.
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(_ScreenWidth * 0.295f, posY + spaceY, _ScreenHeight * 0.045f, _ScreenHeight * 0.045f), GUIScript.Singleton.EmptyCheckBox);
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(_ScreenWidth * 0.665f, posY + spaceY, _ScreenHeight * 0.06f, _ScreenHeight * 0.06f), GUIScript.Singleton.WhiteMoneyIcon);
                // Skin 6 is applied again because a completed row earlier in the loop switches to
                // skin 3. Without this, every row after a completed one would keep the completed
                // style.
                ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.02f);
            }
            else
            {
                // A completed row shows its last tier. The Price lookup uses Numbers.Length - 1,
                // so Price needs at least as many entries as Numbers.
                textVal = ChallengesScript.Singleton.AllDifferentChallenges[realVal].Numbers[ChallengesScript.Singleton.AllDifferentChallenges[realVal].Numbers.Length - 1];
                nextPriceVal = ChallengesScript.Singleton.AllDifferentChallenges[realVal].Price[ChallengesScript.Singleton.AllDifferentChallenges[realVal].Numbers.Length - 1];
                addText = addText.Replace("xxx", textVal.ToString("n0"));
                // Both sides of the fraction are the final target, for example " (50,000/50,000)".
                addText = addText + " (" + textVal.ToString("n0") + "/" + textVal.ToString("n0") + ")";
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(_ScreenWidth * 0.295f, posY + spaceY, _ScreenHeight * 0.045f, _ScreenHeight * 0.045f), GUIScript.Singleton.FilledCheckBox);
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(_ScreenWidth * 0.665f, posY + spaceY, _ScreenHeight * 0.06f, _ScreenHeight * 0.06f), GUIScript.Singleton.YellowMoneyIcon);
                // Completed rows draw their text and price with skin 3, together with the filled
                // checkbox and yellow money icon.
                ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.02f);
            }
            // The label's height (0.2 of the screen) is larger than the row spacing, which leaves
            // room for wrapped text.
            UnityEngine.GUI.Label(new UnityEngine.Rect(_ScreenWidth * 0.335f, posY, _ScreenWidth * 0.27f, _ScreenHeight * 0.2f), addText);
            // The price is right-aligned so that it ends next to the money icon. Alignment is then
            // put back to UpperCenter for the next row's text.
            UnityEngine.GUI.skin.label.alignment = UnityEngine.TextAnchor.UpperRight;
            UnityEngine.GUI.Label(new UnityEngine.Rect(_ScreenWidth * 0.585f, posY + (_ScreenHeight * 0.02f), _ScreenWidth * 0.07f, _ScreenHeight * 0.08f), nextPriceVal.ToString("n0"));
            UnityEngine.GUI.skin.label.alignment = UnityEngine.TextAnchor.UpperCenter;
            // Rows are 10% of the screen height apart, so the five rows start at 0.31, 0.41, 0.51,
            // 0.61 and 0.71 of the height.
            posY += _ScreenHeight * 0.1f;
        }
        // Restores the alignment saved before the loop.
        UnityEngine.GUI.skin.label.alignment = previousAlignment;
        ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
        // Closing resets the page to 0, so the panel always opens on the first five challenges.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(_ScreenWidth * 0.75f, _ScreenHeight * 0.17f, _ScreenHeight * 0.09f, _ScreenHeight * 0.09f), GUIScript.Singleton.BlackClose, UnityEngine.GUIStyle.none))
        {
            CurrentShownItem = 0;
            ShowChallenges = false;
        }
        // GUI.Button is the left operand of &&, so the arrow is always drawn and clickable. The
        // page check only decides whether a click moves back a page.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect(_ScreenWidth * 0.23f, _ScreenHeight * 0.5f, _ScreenHeight * 0.07f, _ScreenHeight * 0.07f), GUIScript.Singleton.WhiteSmallerThan, UnityEngine.GUIStyle.none) && (CurrentShownItem > 0))
        {
            CurrentShownItem--;
        }
        // This arrow advances only while the page is below 1. Together with the previous arrow,
        // these two buttons keep the page at 0 or 1, which covers challenge indices 0 to 9.
        if (UnityEngine.GUI.Button(new UnityEngine.Rect((_ScreenWidth * 0.77f) - (_ScreenHeight * 0.07f), _ScreenHeight * 0.5f, _ScreenHeight * 0.07f, _ScreenHeight * 0.07f), GUIScript.Singleton.WhiteBiggerThan, UnityEngine.GUIStyle.none) && (CurrentShownItem < 1))
        {
            CurrentShownItem++;
        }
    }
    /// <summary>
    /// Handles one back press by closing only the topmost open layer. The four full-screen layers
    /// are checked first and each returns at once, in this order: customize GUI, multiple saves,
    /// IAP, tutorial. After that, the buy, challenges, options and how-to panels are tried in turn.
    /// Only then does the upgrade menu step up one level.
    /// </summary>
    public virtual void BackButton()
    {
        if (ShowCustomizeGUI)
        {
            // Leaving the customize GUI puts the model back at the menu spot, hides the black
            // overlay and calls SaveGUI before the layer flag is cleared.
            Model.position = MenuPosition.position;
            Model.rotation = MenuPosition.rotation;
            BlackOverlay.SetActive(false);
            SaveGUI();
            ShowCustomizeGUI = false;
            return;
        }
        if (ShowMultipleSaves)
        {
            ShowMultipleSaves = false;
            return;
        }
        if (ShowIAP)
        {
            ShowIAP = false;
            return;
        }
        // ShowPlayTutorial is a counter-like state; any positive value counts as open and is
        // cleared to 0.
        if (ShowPlayTutorial > 0)
        {
            ShowPlayTutorial = 0;
            return;
        }
        // With nothing open, back toggles the exit prompt, and opening it resets ShowExitKind to
        // 0. There is no return here, so control falls through the chain below to its last branch.
        // With UpgradeMenu at 0, that branch only clears InUpgradeMenu and UpgradeLine.
        if ((((((((UpgradeMenu == 0) && (!InUpgradeMenu)) && (!ShowChallenges)) && (ShowOptions == 0)) && (HowToPage == 0)) && (ShowBuy == 0)) && (ShowReward == -1)))
        {
            if (ShowExit)
            {
                ShowExit = false;
            }
            else
            {
                ShowExitKind = 0;
                ShowExit = true;
            }
        }
        // Only the first matching panel in this chain is closed on each call, so with several
        // panels open, repeated presses close them in this order.
        if (ShowBuy > 0)
        {
            ShowBuy = 0;
        }
        else if (ShowChallenges)
        {
            ShowChallenges = false;
            CurrentShownItem = 0;
        }
        else if (ShowOptions > 0)
        {
            // Options page 1 is the top level and closes the options. Any other page goes back to
            // page 1, and page 31 first calls StopCamOptions(true).
            if (ShowOptions == 1)
            {
                ShowOptions = 0;
            }
            else
            {
                if (ShowOptions == 31)
                {
                    StopCamOptions(true);
                }
                ShowOptions = 1;
            }
        }
        else if (HowToPage > 0)
        {
            HowToPage = 0;
            // Closing the how-to panel drops the references held in the first four page slots.
            HowToPages[0] = null;
            HowToPages[1] = null;
            HowToPages[2] = null;
            HowToPages[3] = null;
        }
        else
        {
            // UpgradeMenu encodes its depth as digits, and going back moves up one level. For
            // example, 1121 goes to 112, then 11, then 1, then 0. Each branch below also puts the
            // model, the preview and the selection state back in line with the parent level.
            if (UpgradeMenu == 0)
            {
                InUpgradeMenu = false;
            }
            else if ((((UpgradeMenu == 1) || (UpgradeMenu == 2)) || (UpgradeMenu == 3)))
            {
                // Returning from levels 1 to 3 puts the model back at the menu spot and plays the
                // "Sit" animation.
                Model.position = MenuPosition.position;
                Model.rotation = MenuPosition.rotation;
                ((UnityEngine.Animator) Model.GetComponent(typeof(UnityEngine.Animator))).Play("Sit");
                // On leaving level 3, the temp data is written with SaveFromTempData(true) when
                // the current character's money equals -9999.
                if (((UpgradeMenu == 3) && (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money == -9999)))
                {
                    SaveScript.Singleton.SaveFromTempData(true);
                }
                UpgradeMenu = 0;
            }
            else if ((((UpgradeMenu == 11) || (UpgradeMenu == 12)) || (UpgradeMenu == 13)))
            {
                // Levels 11 to 13 return to 1 with the model kept at the customize position.
                Model.position = CustCharacterPosition.position;
                Model.rotation = CustCharacterPosition.rotation;
                UpgradeMenu = 1;
            }
            else if ((((((UpgradeMenu == 111) || (UpgradeMenu == 112)) || (UpgradeMenu == 113)) || (UpgradeMenu == 114)) || (UpgradeMenu == 115)))
            {
                UpgradeLine = 0;
                Model.position = CustCharacterPosition.position;
                Model.rotation = CustCharacterPosition.rotation;
                ((CustomizationScript) GetComponent(typeof(CustomizationScript))).SaveAppearance();
                UpgradeMenu = 11;
            }
            else if ((((((UpgradeMenu == 1111) || (UpgradeMenu == 1121)) || (UpgradeMenu == 1131)) || (UpgradeMenu == 1141))))
            {
                // Each of these item-level branches reloads the saved item, kind and colors from
                // TempData and applies them to the model for CurrentClothesPlace. The model then
                // shows the stored outfit rather than the last preview. Each branch sets
                // UpgradeMenu to a three-digit code, so none of the later ifs in this group can
                // also match.
                if (UpgradeMenu == 1111)
                {
                    UpgradeMenu = 111;
                    CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.Hat;
                    CurrentClothesKind = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.HatKind;
                    CurrentColorString = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.HatColors;
                    ((CustomizationScript) GetComponent(typeof(CustomizationScript))).ChangeItem(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem);
                    ((CustomizationScript) GetComponent(typeof(CustomizationScript))).ChangeItemColor(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);
                    CurrentShownColor = 0;
                    FreeClothingReward = false;
                    // Reloads the list of bought items for this place after the selection is
                    // reset.
                    LoadBoughtClothingAll(CurrentClothesPlace);
                }
                if (UpgradeMenu == 1121)
                {
                    UpgradeMenu = 112;
                    CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.Shirt;
                    CurrentClothesKind = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShirtKind;
                    CurrentColorString = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShirtColors;
                    // Shirts also restore the saved logo, applied after the item and its color.
                    CurrentLogo = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShirtLogo;
                    ((CustomizationScript) GetComponent(typeof(CustomizationScript))).ChangeItem(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem);
                    ((CustomizationScript) GetComponent(typeof(CustomizationScript))).ChangeItemColor(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);
                    ((CustomizationScript) GetComponent(typeof(CustomizationScript))).ChangeLogo(CurrentClothesPlace, CurrentLogo);
                    CurrentShownColor = 0;
                    FreeClothingReward = false;
                    LoadBoughtClothingAll(CurrentClothesPlace);
                }
                if (UpgradeMenu == 1131)
                {
                    UpgradeMenu = 113;
                    CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.Pants;
                    CurrentClothesKind = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.PantsKind;
                    CurrentColorString = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.PantsColors;
                    ((CustomizationScript) GetComponent(typeof(CustomizationScript))).ChangeItem(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem);
                    ((CustomizationScript) GetComponent(typeof(CustomizationScript))).ChangeItemColor(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);
                    CurrentShownColor = 0;
                    FreeClothingReward = false;
                    LoadBoughtClothingAll(CurrentClothesPlace);
                }
                if (UpgradeMenu == 1141)
                {
                    UpgradeMenu = 114;
                    CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.Shoes;
                    CurrentClothesKind = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShoesKind;
                    CurrentColorString = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShoesColors;
                    ((CustomizationScript) GetComponent(typeof(CustomizationScript))).ChangeItem(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem);
                    ((CustomizationScript) GetComponent(typeof(CustomizationScript))).ChangeItemColor(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);
                    CurrentShownColor = 0;
                    FreeClothingReward = false;
                    LoadBoughtClothingAll(CurrentClothesPlace);
                }
                UpgradeLine = 0;
            }
            else if ((UpgradeMenu == 121) || (UpgradeMenu == 122))
            {
                // CurrentShownItem is used as scratch here: first for the saved haircut, then for
                // the saved hair color, which is the value it holds when this branch ends.
                CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.HairCut;
                ((CustomizationScript) GetComponent(typeof(CustomizationScript))).ChangeHairCut(CurrentShownItem);
                CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.HairColor;
                ((CustomizationScript) GetComponent(typeof(CustomizationScript))).ChangeHairColor(CurrentShownItem);
                UpgradeMenu = 12;
                UpgradeLine = 0;
                CurrentShownColor = 0;
            }
            else if ((UpgradeMenu == 131) || (UpgradeMenu == 132))
            {
                // Leaving 131 or 132 needs no model reset, only the level change.
                UpgradeMenu = 13;
                UpgradeLine = 0;
            }
            else if ((((UpgradeMenu == 1151))))
            {
                // CurrentClothesKind still indexes the accessory being edited at this point. It
                // must be read before CurrentClothesKind = 0 below clears it.
                CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.AccessoriesEnabled[CurrentClothesKind];
                CurrentColorString = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.AccessoriesColors[CurrentClothesKind];
                ((CustomizationScript) GetComponent(typeof(CustomizationScript))).ChangeItem(4, CurrentClothesKind, CurrentShownItem);
                // When the saved accessory value is 0, only ChangeItem runs and no color is
                // applied.
                if (CurrentShownItem != 0)
                {
                    ((CustomizationScript) GetComponent(typeof(CustomizationScript))).ChangeItemColor(4, CurrentClothesKind, CurrentShownItem, CurrentColorString);
                }
                CurrentClothesKind = 0;
                Model.position = CustCharacterPosition.position;
                Model.rotation = CustCharacterPosition.rotation;
                UpgradeMenu = 115;
                UpgradeLine = 0;
            }
            else if ((UpgradeMenu == 21))
            {
                // Both 21 and 22 go back to level 2.
                UpgradeMenu = 2;
            }
            else if ((UpgradeMenu == 22))
            {
                UpgradeMenu = 2;
            }
            else if (UpgradeMenu == 211)
            {
                // Levels 211 to 213 restore one saved bike part each: part 0 from BikeSteer, part
                // 1 from BikeFrontTube, part 2 from BikeMainTube. All three return to 21.
                CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeSteer;
                ((CustomizationScript) GetComponent(typeof(CustomizationScript))).ChangeBikePart(0, CurrentShownItem);
                UpgradeMenu = 21;
            }
            else if (UpgradeMenu == 212)
            {
                CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeFrontTube;
                ((CustomizationScript) GetComponent(typeof(CustomizationScript))).ChangeBikePart(1, CurrentShownItem);
                UpgradeMenu = 21;
            }
            else if (UpgradeMenu == 213)
            {
                CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainTube;
                ((CustomizationScript) GetComponent(typeof(CustomizationScript))).ChangeBikePart(2, CurrentShownItem);
                UpgradeMenu = 21;
            }
            else if (UpgradeMenu == 220)
            {
                // CurrentClothesPlace selects which saved bike color to restore. Place 0 is the
                // steer, place 1 the main tube, and places 2 to 9 map to BikeMainMatsColors[place
                // - 2], so place 5 reads index 3. For a place outside 0 to 9, CurrentShownColor
                // keeps its current value.
                UpgradeMenu = 22;
                if (CurrentClothesPlace == 0)
                {
                    CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeSteerColor;
                }
                if (CurrentClothesPlace == 1)
                {
                    CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainTubeColor;
                }
                if (CurrentClothesPlace == 2)
                {
                    CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[0];
                }
                if (CurrentClothesPlace == 3)
                {
                    CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[1];
                }
                if (CurrentClothesPlace == 4)
                {
                    CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[2];
                }
                if (CurrentClothesPlace == 5)
                {
                    CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[3];
                }
                if (CurrentClothesPlace == 6)
                {
                    CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[4];
                }
                if (CurrentClothesPlace == 7)
                {
                    CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[5];
                }
                if (CurrentClothesPlace == 8)
                {
                    CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[6];
                }
                if (CurrentClothesPlace == 9)
                {
                    CurrentShownColor = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentBike.BikeMainMatsColors[7];
                }
                ((CustomizationScript) GetComponent(typeof(CustomizationScript))).ChangeBikeColor(CurrentClothesPlace, CurrentShownColor);
                CurrentShownColor = 0;
                CurrentClothesPlace = 0;
            }
            // UpgradeLine is cleared after every upgrade branch, including an unmatched
            // UpgradeMenu value.
            UpgradeLine = 0;
        }
    }
}
