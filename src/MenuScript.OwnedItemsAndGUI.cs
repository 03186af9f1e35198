/*
 * Handles the clothing-shop state of the menu and draws its immediate-mode GUI. The selected
 * garment lives in shared fields (slot in CurrentClothesPlace, then kind, item number, colour
 * string and logo), and ownership is read from save-data strings of entries shaped
 * "kind:item:colors:logo" joined by ';'. CheckIfOwned, ChangeApp and ChangeToSaved set OwnThisItem
 * to 0 for not bought, 1 for bought, or 2 for bought and matching the saved appearance.
 * ChangeToNext and ChangeApp step through OwnedInCategory and push each choice to the
 * CustomizationScript on the same object. OnGUI picks one screen per call and draws it using the
 * shared skin helpers below.
 */
using Boo.Lang;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityScript.Lang;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public partial class MenuScript : MonoBehaviour
{
    /// <summary>
    /// Mode 0 loads the saved appearance, mode 1 shows the newest owned entry, and mode 2 resets to
    /// the default item. Modes 1 and 2 push the result to CustomizationScript; mode 0 only updates
    /// the fields. Other values change nothing.
    /// </summary>
    public virtual void ChangeToSaved(int wearing)
    {
        // Slot 4 reads per-kind arrays, so CurrentClothesKind must already be a valid accessory
        // index. Only the shirt slot carries a logo, so other slots keep the current CurrentLogo.
        if (wearing == 0)
        {
            if (CurrentClothesPlace == 0)
            {
                CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.Hat;
                CurrentColorString = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.HatColors;
            }

            if (CurrentClothesPlace == 1)
            {
                CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.Shirt;
                CurrentColorString = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShirtColors;

                CurrentLogo = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShirtLogo;
            }

            if (CurrentClothesPlace == 2)
            {
                CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.Pants;
                CurrentColorString = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.PantsColors;
            }

            if (CurrentClothesPlace == 3)
            {
                CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.Shoes;
                CurrentColorString = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShoesColors;
            }

            if (CurrentClothesPlace == 4)
            {
                CurrentShownItem = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.AccessoriesEnabled[CurrentClothesKind];
                CurrentColorString = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.AccessoriesColors[CurrentClothesKind];
            }

            GetAmountOfMaterials();
            // A saved colour string equal to NothingString is replaced by the standard colours for
            // the item.
            if (CurrentColorString == NothingString)
            {
                GetStandardColors();
            }

            OwnThisItem = 2;
            GetOwnedShownNumber();
        }

        if (wearing == 1)
        {
            // The owned string is parsed as ';'-separated "kind:item:colors:logo" entries. Pieces
            // 1 to 3 are read, and the kind is left unchanged.
            var wearables = OwnedInCategory.Split(new char[] { ";"[0] });
            string item;

            // For accessories the entry before the last one is taken. For example,
            // "0:2:a:0;0:5:b:0;" splits into three parts, so index Length-2 gives "0:5:b:0".
            if (CurrentClothesPlace == 4) item = wearables[wearables.Length - 2];
            else item = wearables[wearables.Length - 1];

            var itempieces = item.Split(new char[] { ":"[0] });

            CurrentShownItem = UnityBuiltins.parseInt(itempieces[1]);
            CurrentColorString = itempieces[2];
            CurrentLogo = UnityBuiltins.parseInt(itempieces[3]);
            GetAmountOfMaterials();
            ((CustomizationScript)GetComponent(typeof(CustomizationScript))).ChangeItem(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem);
            ((CustomizationScript)GetComponent(typeof(CustomizationScript))).ChangeItemColor(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);
            ((CustomizationScript)GetComponent(typeof(CustomizationScript))).ChangeLogo(CurrentClothesPlace, CurrentLogo);
            OwnThisItem = 1;
            GetOwnedShownNumber();
        }

        if (wearing == 2)
        {
            CurrentShownItem = 0;

            // Accessories use 1 as their default item, while other slots use 0.
            if (CurrentClothesPlace == 4) CurrentShownItem = 1;
            GetAmountOfMaterials();

            GetStandardColors();
            CurrentLogo = 0;
            ((CustomizationScript)GetComponent(typeof(CustomizationScript))).ChangeItem(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem);

            ((CustomizationScript)GetComponent(typeof(CustomizationScript))).ChangeItemColor(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);
            ((CustomizationScript)GetComponent(typeof(CustomizationScript))).ChangeLogo(CurrentClothesPlace, CurrentLogo);
            OwnThisItem = 0;
        }
    }

    /// <summary>
    /// The lookup key is built in the same "kind:item:colors:logo" format the save strings use, and
    /// it is matched with a substring search of the stored string. When a match is found,
    /// OwnThisItem becomes 2 only if every field also equals the saved appearance.
    /// </summary>
    public virtual void CheckIfOwned()
    {
        OwnThisItem = 0;

        if (CurrentClothesPlace != 4)
        {
            string thiscloth = CurrentClothesKind.ToString() + ":" + CurrentShownItem.ToString() + ":" + CurrentColorString + ":" + CurrentLogo.ToString();
            if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtClothing[CurrentClothesPlace].Contains(thiscloth))
            {
                OwnThisItem = 1;
                GetOwnedShownNumber();

                int clotheskind = 0;
                int clothesnumber = 0;
                string clothescolors = null;
                // Logo stays 0 for every slot but the shirt, so on other slots a non-zero
                // CurrentLogo can never reach state 2.
                int clotheslogo = 0;

                if (CurrentClothesPlace == 0)
                {
                    clotheskind = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.HatKind;
                    clothesnumber = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.Hat;
                    clothescolors = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.HatColors;
                }

                if (CurrentClothesPlace == 1)
                {
                    clotheskind = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShirtKind;
                    clothesnumber = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.Shirt;
                    clothescolors = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShirtColors;
                    clotheslogo = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShirtLogo;
                }

                if (CurrentClothesPlace == 2)
                {
                    clotheskind = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.PantsKind;
                    clothesnumber = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.Pants;
                    clothescolors = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.PantsColors;
                }

                if (CurrentClothesPlace == 3)
                {
                    clotheskind = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShoesKind;
                    clothesnumber = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.Shoes;
                    clothescolors = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShoesColors;
                }

                if (CurrentClothesKind == clotheskind && CurrentShownItem == clothesnumber && CurrentColorString == clothescolors && CurrentLogo == clotheslogo) OwnThisItem = 2;
            }
            else OwnThisItem = 0;
        }
        else
        {
            // Accessories have one bought string per kind, so the kind and logo are not part of
            // the comparison with the saved appearance.
            string thiscloth = CurrentClothesKind.ToString() + ":" + CurrentShownItem.ToString() + ":" + CurrentColorString + ":" + CurrentLogo.ToString();
            if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtAccessories[CurrentClothesKind].Contains(thiscloth))
            {
                OwnThisItem = 1;
                GetOwnedShownNumber();

                int clothesnumber;
                string clothescolors;

                clothesnumber = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.AccessoriesEnabled[CurrentClothesKind];
                clothescolors = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.AccessoriesColors[CurrentClothesKind];

                if (CurrentShownItem == clothesnumber && CurrentColorString == clothescolors) OwnThisItem = 2;
            }
            else OwnThisItem = 0;
        }
    }

    /// <summary>
    /// Sets OwnedShownNumber to the position of the current entry among the bought entries of the
    /// same kind. Entries of other kinds are skipped in the count. Nothing changes when the item is
    /// not owned or not found.
    /// </summary>
    public virtual void GetOwnedShownNumber()
    {
        if (OwnThisItem == 0) return;
        string thiscloth = CurrentClothesKind.ToString() + ":" + CurrentShownItem.ToString() + ":" + CurrentColorString + ":" + CurrentLogo.ToString();

        string boughtstuff;

        if (CurrentClothesPlace != 4) boughtstuff = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtClothing[CurrentClothesPlace];
        else boughtstuff = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtAccessories[CurrentClothesKind];

        if (boughtstuff.Contains(thiscloth))
        {
            var allboughts = boughtstuff.Split(new char[] { ";"[0] });

            int onlycurrent = 0;

            for (int i = 0; i < allboughts.Length; i++)
            {
                // Example: "0:1:a:0;1:2:b:0;0:3:c:0" with kind 0 and key "0:3:c:0". The first
                // entry counts as 0, the second is skipped, and the third matches, so
                // OwnedShownNumber becomes 1.
                if (allboughts[i].StartsWith(CurrentClothesKind + ":"))
                {
                    if (allboughts[i] == thiscloth)
                    {
                        OwnedShownNumber = onlycurrent;
                        break;
                    }

                    onlycurrent++;
                }
            }
        }
    }

    /// <summary>
    /// Any dir other than 1 steps backwards.
    /// </summary>
    public virtual void ChangeToNext(int dir)
    {
        if (OwnThisItem == 0)
        {
            // When the shown item is not owned, no step is taken. The owned entry at the current
            // OwnedShownNumber is shown instead, provided any exist.
            if (OwnedInCategoryAmount > 0) ChangeApp();
        }
        else
        {
            if (dir == 1)
            {
                OwnedShownNumber++;
                // The index wraps around: with 3 owned items, stepping forward from 2 gives 3,
                // which resets to 0, and stepping back from 0 gives 2.
                if (OwnedShownNumber >= OwnedInCategoryAmount) OwnedShownNumber = 0;
            }
            else
            {
                OwnedShownNumber--;
                if (OwnedShownNumber < 0) OwnedShownNumber = OwnedInCategoryAmount - 1;
            }

            ChangeApp();
        }

        GetAmountOfMaterials();
    }

    /// <summary>
    /// OwnedShownNumber indexes OwnedInCategory directly, so it must lie below the number of
    /// ';'-split parts. The kind is also taken from the entry, so browsing can switch kinds.
    /// </summary>
    public virtual void ChangeApp()
    {
        var wearables = OwnedInCategory.Split(new char[] { ";"[0] });
        string item = wearables[OwnedShownNumber];
        var itempieces = item.Split(new char[] { ":"[0] });
        CurrentClothesKind = UnityBuiltins.parseInt(itempieces[0]);
        CurrentShownItem = UnityBuiltins.parseInt(itempieces[1]);
        CurrentColorString = itempieces[2];
        CurrentLogo = UnityBuiltins.parseInt(itempieces[3]);
        ((CustomizationScript)GetComponent(typeof(CustomizationScript))).ChangeItem(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem);
        ((CustomizationScript)GetComponent(typeof(CustomizationScript))).ChangeItemColor(CurrentClothesPlace, CurrentClothesKind, CurrentShownItem, CurrentColorString);
        ((CustomizationScript)GetComponent(typeof(CustomizationScript))).ChangeLogo(CurrentClothesPlace, CurrentLogo);

        // Reaching this point means the entry came from the owned list, so the state starts at 1
        // and is raised to 2 when it equals the saved appearance.
        OwnThisItem = 1;

        int clotheskind = 0;
        int clothesnumber = 0;
        string clothescolors = null;
        int clotheslogo = 0;

        if (CurrentClothesPlace == 0)
        {
            clotheskind = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.HatKind;
            clothesnumber = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.Hat;
            clothescolors = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.HatColors;
        }

        if (CurrentClothesPlace == 1)
        {
            clotheskind = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShirtKind;
            clothesnumber = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.Shirt;
            clothescolors = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShirtColors;
            clotheslogo = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShirtLogo;
        }

        if (CurrentClothesPlace == 2)
        {
            clotheskind = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.PantsKind;
            clothesnumber = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.Pants;
            clothescolors = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.PantsColors;
        }

        if (CurrentClothesPlace == 3)
        {
            clotheskind = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShoesKind;
            clothesnumber = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.Shoes;
            clothescolors = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.ShoesColors;
        }

        if (CurrentClothesPlace == 4)
        {
            // For accessories the kind always matches, so only item, colours and a zero logo
            // decide state 2.
            clotheskind = CurrentClothesKind;
            clothesnumber = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.AccessoriesEnabled[CurrentClothesKind];
            clothescolors = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.AccessoriesColors[CurrentClothesKind];
        }

        if (CurrentClothesKind == clotheskind && CurrentShownItem == clothesnumber && CurrentColorString == clothescolors && CurrentLogo == clotheslogo) OwnThisItem = 2;
    }

    /// <summary>
    /// Rebuilds IsThisBought for one part slot from ';'-separated "prefix-number" entries. For
    /// example, an entry "X-3" with spot "X" marks index 3. The number must parse as an int and be
    /// a valid index, or the call throws. Index 0 always ends as bought.
    /// </summary>
    public virtual void LoadBoughtBikeParts(string spot)
    {
        for (int i = 0; i < IsThisBought.Length; i++) IsThisBought[i] = false;
        IsThisBought[0] = true;

        var allstuff = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtBikeParts.Split(new char[] { ";"[0] });

        for (int i = 0; i < allstuff.Length; i++)
        {
            // StartsWith also accepts entries whose prefix only begins with spot.
            if (allstuff[i].StartsWith(spot))
            {
                var mystats = allstuff[i].Split(new char[] { "-"[0] });
                int howmany = int.Parse(mystats[1]);

                IsThisBought[howmany] = true;
            }
        }

        IsThisBought[0] = true;
    }

    public virtual void SetScreenWidthAndHeight()
    {
        _ScreenWidth = Screen.width;
        _ScreenHeight = Screen.height;
    }

    /// <summary>
    /// Unity can call OnGUI several times per frame, so the screen size is re-read each call.
    /// Exactly one main screen is drawn, in priority order: layout editor, options screen 31, then
    /// the main or upgrade menu.
    /// </summary>
    public virtual void OnGUI()
    {
        _ScreenWidth = Screen.width;
        _ScreenHeight = Screen.height;

        GUI.skin = GUIScript.Singleton.MyGUISkin;
        // With HideGUI set, the controls drawn below stay disabled until GUI.enabled is reset
        // later. That reset happens only on the path without a buy box.
        if (HideGUI) GUI.enabled = false;

        if (ShowCustomizeGUI) CustomizGUI();
        else if (ShowOptions == 31) GUIThirdPersonOptions();
        else
        {
            if (!InUpgradeMenu) GUIMainMenu();
            else GUIUpgradeMenu();

            string name = menuMusicScript.ShowName();
            if (name != string.Empty)
            {
                // The skin is swapped only for this label and restored afterwards. The font size
                // and alignment written into MyGUISkin6 remain on that skin.
                var prevskin = GUI.skin;

                GUI.skin = GUIScript.Singleton.MyGUISkin6;
                // The font scales with width: 2% of a 1920-pixel screen is about 38.
                GUI.skin.label.fontSize = UnityBuiltins.parseInt((_ScreenWidth * 0.02f));
                GUI.skin.label.alignment = TextAnchor.UpperCenter;

                GUI.Label(new Rect(_ScreenWidth * 0.4f, Screen.height * 0.93f, _ScreenWidth * 0.3f, Screen.height * 0.1f), name);
                GUI.skin = prevskin;
            }

            // An open buy box replaces the reward, IAP and loading overlays for this call.
            if (ShowBuy > 0) ShowBuyBox();
            else
            {
                if (ShowReward >= 0) ShowRewardBox();
                if (ShowIAP) ShowIAPMenu();

                GUI.enabled = true;

                if (ShowLoad)
                {
                    // The full-screen box is drawn last, so it covers everything drawn before it.
                    GUI.Box(new Rect(0, 0, _ScreenWidth, _ScreenHeight), NothingString);

                    ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.04f);

                    GUI.Label(new Rect(_ScreenWidth * 0.3f, _ScreenHeight * 0.4f, _ScreenWidth * 0.4f, _ScreenHeight * 0.2f), "Loading... Get ready!");
                }
            }
        }
    }

    /// <summary>
    /// Draws a preview of the in-play HUD so its layout can be edited. It has separate element sets
    /// for the ground and the air.
    /// </summary>
    public virtual void CustomizGUI()
    {
        ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.03f);
        bool[] shown = ShownWhileGrounded;

        if (!GUIGrounded)
            shown = ShownWhileInAir;

        GUI.DrawTexture(new Rect(0, 0, _ScreenWidth, _ScreenHeight * 0.08f), GUIScript.Singleton.DarkGray);
        GUI.Label(new Rect(_ScreenWidth * 0.03f, _ScreenHeight * 0.015f, _ScreenWidth * 0.15f, _ScreenHeight * 0.06f), "2:45");
        GUI.Label(new Rect(_ScreenWidth * 0.4f, _ScreenHeight * 0.015f, _ScreenWidth * 0.2f, _ScreenHeight * 0.06f), "2150");
        GUI.DrawTexture(new Rect(_ScreenWidth - _ScreenHeight * 0.1f, _ScreenHeight * 0.01f, _ScreenHeight * 0.06f, _ScreenHeight * 0.06f), GUIScript.Singleton.PauseIcon);

        int i;

        // Icon heights are scaled by screen width, like their widths, so their proportions do not
        // change with aspect ratio.
        for (i = 0; i < 11; i++)
            if (shown[i])
                GUI.DrawTexture(new Rect(_ScreenWidth * PlayGUIPositions[i].x, _ScreenHeight * PlayGUIPositions[i].y, _ScreenWidth * PlayGUISizes[i].x, _ScreenWidth * PlayGUISizes[i].y), PlayGUITextures[i]);

        // The skin is shared, so font size, colour and alignment are saved here and restored after
        // the labels.
        int prev = GUI.skin.label.fontSize;

        GUI.skin.label.fontSize = UnityBuiltins.parseInt((_ScreenWidth * 0.03f));

        Color prevColor = GUI.color;

        GUI.color = Color.green;

        TextAnchor prevAlignment = GUI.skin.label.alignment;

        GUI.skin.label.alignment = TextAnchor.UpperLeft;

        GUI.Label(new Rect(_ScreenWidth * PlayGUIPositions[12].x, _ScreenHeight * PlayGUIPositions[12].y, _ScreenWidth * PlayGUISizes[12].x, _ScreenHeight * PlayGUISizes[12].y), "Current Points");
        GUI.Label(new Rect(_ScreenWidth * PlayGUIPositions[13].x, _ScreenHeight * PlayGUIPositions[13].y, _ScreenWidth * PlayGUISizes[13].x, _ScreenHeight * PlayGUISizes[13].y), "<color=#0076FFFF>Trick Name</color>");

        GUI.skin.label.fontSize = UnityBuiltins.parseInt((_ScreenWidth * 0.025f));
        GUI.Label(new Rect(_ScreenWidth * PlayGUIPositions[14].x, _ScreenHeight * PlayGUIPositions[14].y, _ScreenWidth * PlayGUISizes[14].x, _ScreenHeight * PlayGUISizes[14].y), "<color=#0076FFFF>Trick Line</color>");
        GUI.skin.label.fontSize = UnityBuiltins.parseInt((_ScreenWidth * 0.03f));

        GUI.skin.label.alignment = prevAlignment;
        // The alignment is read again after restoring it, so the second restore returns to the
        // same value.
        prevAlignment = GUI.skin.label.alignment;
        GUI.skin.label.alignment = TextAnchor.UpperCenter;
        GUI.Label(new Rect(_ScreenWidth * PlayGUIPositions[15].x, _ScreenHeight * PlayGUIPositions[15].y, _ScreenWidth * PlayGUISizes[15].x, _ScreenHeight * PlayGUISizes[15].y), "Bonuses");

        GUI.skin.label.alignment = prevAlignment;
        GUI.color = prevColor;

        GUI.skin.label.fontSize = prev;

        // The skins are swapped between the two buttons, so the active mode is drawn with
        // MyGUISkin2 and the other with MyGUISkin3.
        if (GUIGrounded) ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
        else ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
        if (GUI.Button(new Rect(_ScreenWidth * 0.3675f, _ScreenHeight * 0.15f, _ScreenWidth * 0.13f, _ScreenHeight * 0.08f), "Ground")) GUIGrounded = true;
        if (!GUIGrounded) ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
        else ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
        if (GUI.Button(new Rect(_ScreenWidth * 0.5025f, _ScreenHeight * 0.15f, _ScreenWidth * 0.13f, _ScreenHeight * 0.08f), "Air")) GUIGrounded = false;
        ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
        if (GUI.Button(new Rect(_ScreenWidth * 0.3675f, _ScreenHeight * 0.24f, _ScreenWidth * 0.13f, _ScreenHeight * 0.08f), "Default")) LoadDefaultGUI();
        // Accepting saves the layout, moves the model back to the menu pose and closes the editor
        // and its overlay.
        if (GUI.Button(new Rect(_ScreenWidth * 0.5025f, _ScreenHeight * 0.24f, _ScreenWidth * 0.13f, _ScreenHeight * 0.08f), "Accept"))
        {
            SaveGUI();
            Model.position = MenuPosition.position;
            Model.rotation = MenuPosition.rotation;
            ShowCustomizeGUI = false;
            BlackOverlay.SetActive(false);
        }
    }

    /// <summary>
    /// Writes into the skin's styles rather than a copy, so later GUI drawn with this skin inherits
    /// the sizes and alignments. Example: size 0.025 on an 800-pixel-wide screen gives font size
    /// 20.
    /// </summary>
    public virtual void ChangeSkin(GUISkin skin, float size)
    {
        GUI.skin = skin;
        GUI.skin.button.fontSize = UnityBuiltins.parseInt((_ScreenWidth * size));
        GUI.skin.label.fontSize = UnityBuiltins.parseInt((_ScreenWidth * size));
        GUI.skin.box.fontSize = UnityBuiltins.parseInt((_ScreenWidth * size));
        GUI.skin.label.alignment = TextAnchor.UpperCenter;
        GUI.skin.button.alignment = TextAnchor.MiddleCenter;
    }

    /// <summary>
    /// Draws the bar shared by the menu screens: title at the top, player name at the bottom, and
    /// the money display in between.
    /// </summary>
    public virtual void GUIConstantFrame(string menutitle)
    {
        ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);

        GUI.DrawTexture(new Rect(0, 0, _ScreenWidth, _ScreenHeight * 0.12f), GUIScript.Singleton.DarkGray);
        GUI.Label(new Rect(_ScreenWidth * 0.04f, _ScreenHeight * 0.05f, _ScreenWidth * 0.2f, _ScreenHeight * 0.1f), menutitle);

        GUI.DrawTexture(new Rect(0, _ScreenHeight * 0.9f, _ScreenWidth, _ScreenHeight * 0.1f), GUIScript.Singleton.DarkGray);
        GUI.Box(new Rect(_ScreenWidth * 0.05f, _ScreenHeight * 0.85f, _ScreenWidth * 0.29f, _ScreenHeight * 0.1f), NothingString);

        // When Money equals -9999, the money icon and its buttons are not drawn.
        if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money != -9999)
        {
            if (GUI.Button(new Rect(_ScreenWidth * 0.4f, _ScreenHeight * 0.03f, _ScreenHeight * 0.08f, _ScreenHeight * 0.08f), GUIScript.Singleton.YellowMoneyIcon, GUIStyle.none)) ShowIAP = true;
            ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            // "n0" groups digits with no decimals, so 12345 shows as "12,345" under a culture that
            // uses commas.
            GUI.Label(new Rect(_ScreenWidth * 0.425f, _ScreenHeight * 0.04f, _ScreenWidth * 0.15f, _ScreenHeight * 0.08f), SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money.ToString("n0"));

            // An invisible, wider button over the money area opens the IAP menu, just as the icon
            // does.
            if (GUI.Button(new Rect(_ScreenWidth * 0.4f, 0, _ScreenWidth * 0.17f, Screen.height * 0.1f), string.Empty, GUIStyle.none)) ShowIAP = true;
        }
        ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
        GUI.Label(new Rect(_ScreenWidth * 0.05f, _ScreenHeight * 0.88f, _ScreenWidth * 0.23f, _ScreenHeight * 0.1f), SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Name);
    }
    /// <summary>
    /// With no yield in the body, the textures load as soon as the method is called. The returned
    /// enumerator is empty, so a coroutine running it ends at once. A missing or non-texture asset
    /// leaves its page null.
    /// </summary>
    public virtual IEnumerator LoadHowToTextures()
    {
        HowToPages[0] = Resources.Load("Textures/HowTo1") as Texture2D;
        HowToPages[1] = Resources.Load("Textures/HowTo2") as Texture2D;
        HowToPages[2] = Resources.Load("Textures/HowToTrickList") as Texture2D;
        HowToPages[3] = Resources.Load("Textures/HowToGrindList") as Texture2D;

        return UnityRuntimeServices.EmptyEnumerator;
    }
}
