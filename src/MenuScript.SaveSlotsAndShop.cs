/*
 * Resets, copies and sells for the character save slots kept in
 * SaveScript.Singleton.TempData.AllSavedCharacters. EmptyCharacter and CharToFrom change that
 * shared slot array in place: one blanks a slot, the other overwrites one slot with the contents
 * of another. ShowIAPMenu draws an immediate-mode panel of five purchase buttons. A click sends a
 * named message to the scene object "IAP" and clears ShowIAP. The AlwaysDoubleBought flag and the
 * slot at CurrentCharSave decide which buttons are greyed out. Both EmptyCharacter and the shop
 * check the same -9999 Money marker, so a slot that carries it keeps it through a reset and cannot
 * use the fifth button.
 */
using Boo.Lang.Runtime;
using UnityEngine;

public partial class MenuScript : MonoBehaviour
{
    /// <summary>
    /// Blanks slot i, which must be a valid index. Challenges, Skills, BoughtClothing,
    /// BoughtAccessories and BoughtMaps get new arrays of 10, 5, 4, 5 and 20 entries.
    /// AccessoriesEnabled, AccessoriesColors and BikeMainMatsColors are cleared in place instead,
    /// so they must already exist with at least 5, 5 and 8 entries. CurrentAppearance and
    /// CurrentBike must also be non-null.
    /// </summary>
    public virtual void EmptyCharacter(int i)
    {
        // A records whether slot 0 carries the -9999 marker. It is read before any field is reset,
        // so the check still works when i is 0. If it were read after Money is zeroed, it would
        // never see the marker in that case.
        bool A = false;
        if (SaveScript.Singleton.TempData.AllSavedCharacters[0].Money == -9999) A = true;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Name = string.Empty;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Money = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].AccumulatedMoney = 0;
        // New arrays replace the old ones rather than clearing them. Anything still holding the
        // old array keeps the old values, and the slot starts from zeros, nulls or false.
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Challenges = new float[10];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Skills = new int[5];
        // The entries of a new string array are null, not empty strings, unlike BoughtBikeParts
        // and the colour strings, which are set to string.Empty.
        SaveScript.Singleton.TempData.AllSavedCharacters[i].BoughtClothing = new string[4];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].BoughtAccessories = new string[5];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].BoughtBikeParts = string.Empty;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].BoughtMaps = new bool[20];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.Gender = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.Face = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.SkinColor = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.HairCut = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.HairColor = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.HatKind = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.Hat = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.HatColors = string.Empty;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.HatLogo = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.ShirtKind = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.Shirt = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.ShirtColors = string.Empty;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.ShirtLogo = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.PantsKind = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.Pants = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.PantsColors = string.Empty;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.PantsLogo = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.ShoesKind = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.Shoes = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.ShoesColors = string.Empty;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.ShoesLogo = 0;
        // Only indices 0 to 4 are cleared, one by one; any entries past index 4 keep their values.
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesEnabled[0] = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesEnabled[1] = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesEnabled[2] = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesEnabled[3] = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesEnabled[4] = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesColors[0] = string.Empty;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesColors[1] = string.Empty;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesColors[2] = string.Empty;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesColors[3] = string.Empty;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesColors[4] = string.Empty;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeSteer = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeSteerColor = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeFrontTube = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeFrontTubeColor = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeMainTube = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeMainTubeColor = 0;
        // Indices 0 to 7 of the existing colour array are zeroed; the array itself is kept.
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeMainMatsColors[0] = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeMainMatsColors[1] = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeMainMatsColors[2] = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeMainMatsColors[3] = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeMainMatsColors[4] = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeMainMatsColors[5] = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeMainMatsColors[6] = 0;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeMainMatsColors[7] = 0;
        // Without the marker, the slot ends here with Money 0 and every map entry false.
        if (!A) return;
        // With the marker, the blank slot inherits it and every map is marked as bought. Example:
        // slot 0 holds -9999 and EmptyCharacter(2) runs; slot 2 ends with Money -9999 and all 20
        // BoughtMaps entries true.
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Money = (-9999);
        // The bound comes from slot 0's BoughtMaps, but slot i's array was just made with 20
        // entries. So this holds only while slot 0's array has at most 20 entries; a longer one
        // would index past slot i's end.
        for (int index = 0; index < SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtMaps.Length; ++index)
            SaveScript.Singleton.TempData.AllSavedCharacters[i].BoughtMaps[index] = true;
    }

    /// <summary>
    /// Copies slot o into slot i; the destination is the first argument. Numbers and strings are
    /// assigned directly. Array contents are copied element by element into slot i's existing
    /// arrays, so the two slots do not share those arrays afterwards. Both slots need arrays at
    /// least as long as the indices used. When i equals o, every field is written back unchanged.
    /// </summary>
    public virtual void CharToFrom(int i, int o)
    {
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Name = SaveScript.Singleton.TempData.AllSavedCharacters[o].Name;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Money = SaveScript.Singleton.TempData.AllSavedCharacters[o].Money;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].AccumulatedMoney = SaveScript.Singleton.TempData.AllSavedCharacters[o].AccumulatedMoney;
        // Challenges indices 0 to 9 are copied one by one, so both arrays need at least 10
        // entries. Entries past index 9 are not copied.
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Challenges[0] = SaveScript.Singleton.TempData.AllSavedCharacters[o].Challenges[0];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Challenges[1] = SaveScript.Singleton.TempData.AllSavedCharacters[o].Challenges[1];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Challenges[2] = SaveScript.Singleton.TempData.AllSavedCharacters[o].Challenges[2];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Challenges[3] = SaveScript.Singleton.TempData.AllSavedCharacters[o].Challenges[3];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Challenges[4] = SaveScript.Singleton.TempData.AllSavedCharacters[o].Challenges[4];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Challenges[5] = SaveScript.Singleton.TempData.AllSavedCharacters[o].Challenges[5];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Challenges[6] = SaveScript.Singleton.TempData.AllSavedCharacters[o].Challenges[6];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Challenges[7] = SaveScript.Singleton.TempData.AllSavedCharacters[o].Challenges[7];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Challenges[8] = SaveScript.Singleton.TempData.AllSavedCharacters[o].Challenges[8];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Challenges[9] = SaveScript.Singleton.TempData.AllSavedCharacters[o].Challenges[9];
        // Skills indices 0 to 4 are copied, matching the five-entry array that EmptyCharacter
        // creates.
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Skills[0] = SaveScript.Singleton.TempData.AllSavedCharacters[o].Skills[0];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Skills[1] = SaveScript.Singleton.TempData.AllSavedCharacters[o].Skills[1];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Skills[2] = SaveScript.Singleton.TempData.AllSavedCharacters[o].Skills[2];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Skills[3] = SaveScript.Singleton.TempData.AllSavedCharacters[o].Skills[3];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].Skills[4] = SaveScript.Singleton.TempData.AllSavedCharacters[o].Skills[4];
        // Appearance values are written field by field into slot i's own CurrentAppearance. Slot i
        // must therefore have its own non-null CurrentAppearance.
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.Gender = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.Gender;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.Face = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.Face;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.SkinColor = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.SkinColor;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.HairCut = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.HairCut;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.HairColor = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.HairColor;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.HatKind = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.HatKind;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.Hat = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.Hat;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.HatColors = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.HatColors;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.HatLogo = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.HatLogo;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.ShirtKind = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.ShirtKind;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.Shirt = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.Shirt;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.ShirtColors = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.ShirtColors;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.ShirtLogo = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.ShirtLogo;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.PantsKind = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.PantsKind;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.Pants = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.Pants;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.PantsColors = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.PantsColors;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.PantsLogo = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.PantsLogo;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.ShoesKind = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.ShoesKind;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.Shoes = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.Shoes;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.ShoesColors = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.ShoesColors;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.ShoesLogo = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.ShoesLogo;
        // The accessory enable values and colour strings are copied into slot i's existing
        // five-entry arrays, not by swapping in slot o's arrays.
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesEnabled[0] = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.AccessoriesEnabled[0];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesEnabled[1] = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.AccessoriesEnabled[1];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesEnabled[2] = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.AccessoriesEnabled[2];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesEnabled[3] = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.AccessoriesEnabled[3];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesEnabled[4] = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.AccessoriesEnabled[4];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesColors[0] = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.AccessoriesColors[0];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesColors[1] = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.AccessoriesColors[1];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesColors[2] = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.AccessoriesColors[2];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesColors[3] = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.AccessoriesColors[3];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesColors[4] = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentAppearance.AccessoriesColors[4];
        // Bike parts and their colours are copied field by field, including indices 0 to 7 of the
        // main colour array.
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeSteer = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentBike.BikeSteer;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeSteerColor = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentBike.BikeSteerColor;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeFrontTube = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentBike.BikeFrontTube;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeFrontTubeColor = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentBike.BikeFrontTubeColor;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeMainTube = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentBike.BikeMainTube;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeMainTubeColor = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentBike.BikeMainTubeColor;
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeMainMatsColors[0] = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentBike.BikeMainMatsColors[0];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeMainMatsColors[1] = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentBike.BikeMainMatsColors[1];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeMainMatsColors[2] = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentBike.BikeMainMatsColors[2];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeMainMatsColors[3] = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentBike.BikeMainMatsColors[3];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeMainMatsColors[4] = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentBike.BikeMainMatsColors[4];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeMainMatsColors[5] = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentBike.BikeMainMatsColors[5];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeMainMatsColors[6] = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentBike.BikeMainMatsColors[6];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].CurrentBike.BikeMainMatsColors[7] = SaveScript.Singleton.TempData.AllSavedCharacters[o].CurrentBike.BikeMainMatsColors[7];
        // BoughtClothing indices 0 to 3 and BoughtAccessories indices 0 to 4 are copied; any null
        // entries in slot o stay null in slot i.
        SaveScript.Singleton.TempData.AllSavedCharacters[i].BoughtClothing[0] = SaveScript.Singleton.TempData.AllSavedCharacters[o].BoughtClothing[0];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].BoughtClothing[1] = SaveScript.Singleton.TempData.AllSavedCharacters[o].BoughtClothing[1];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].BoughtClothing[2] = SaveScript.Singleton.TempData.AllSavedCharacters[o].BoughtClothing[2];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].BoughtClothing[3] = SaveScript.Singleton.TempData.AllSavedCharacters[o].BoughtClothing[3];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].BoughtAccessories[0] = SaveScript.Singleton.TempData.AllSavedCharacters[o].BoughtAccessories[0];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].BoughtAccessories[1] = SaveScript.Singleton.TempData.AllSavedCharacters[o].BoughtAccessories[1];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].BoughtAccessories[2] = SaveScript.Singleton.TempData.AllSavedCharacters[o].BoughtAccessories[2];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].BoughtAccessories[3] = SaveScript.Singleton.TempData.AllSavedCharacters[o].BoughtAccessories[3];
        SaveScript.Singleton.TempData.AllSavedCharacters[i].BoughtAccessories[4] = SaveScript.Singleton.TempData.AllSavedCharacters[o].BoughtAccessories[4];
        // BoughtBikeParts is a single string, so it is assigned whole rather than element by
        // element.
        SaveScript.Singleton.TempData.AllSavedCharacters[i].BoughtBikeParts = SaveScript.Singleton.TempData.AllSavedCharacters[o].BoughtBikeParts;
        // The loop length comes from slot i's array, so slot o's BoughtMaps must have at least
        // that many entries.
        for (int index = 0; index < SaveScript.Singleton.TempData.AllSavedCharacters[i].BoughtMaps.Length; ++index)
            SaveScript.Singleton.TempData.AllSavedCharacters[i].BoughtMaps[index] = SaveScript.Singleton.TempData.AllSavedCharacters[o].BoughtMaps[index];
    }

    /// <summary>
    /// Draws the whole shop with Unity's immediate-mode GUI on every call. Each GUI.Button returns
    /// true only for the click that hits it. All positions and sizes are fractions of _ScreenWidth
    /// and _ScreenHeight, so the layout scales with the screen.
    /// </summary>
    public virtual void ShowIAPMenu()
    {
        // The panel starts enabled, so a disabled state left by earlier GUI code does not grey it
        // out.
        GUI.enabled = true;
        ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.03f);
        // The backing box starts at 10% of the width and 15% of the height and covers 80% by 66%.
        // On a 1280x720 screen that is x 128, y 108, width 1024, height 475.2.
        GUI.Box(new Rect(_ScreenWidth * 0.1f, _ScreenHeight * 0.15f, _ScreenWidth * 0.8f, _ScreenHeight * 0.66f), NothingString);
        GUI.Label(new Rect(_ScreenWidth * 0.3f, _ScreenHeight * 0.17f, _ScreenWidth * 0.4f, _ScreenHeight * 0.12f), "In App Purchaces");
        ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.022f);
        // This alignment is set on the box style of the skin now active and is not restored when
        // the method ends.
        GUI.skin.box.alignment = TextAnchor.MiddleCenter;
        // The close button is a square whose side is 9% of the screen height. It sits at 87% of
        // the width and above the box's top edge (0.11 versus 0.15). A click runs BackButton.
        if (GUI.Button(new Rect(_ScreenWidth * 0.87f, _ScreenHeight * 0.11f, _ScreenHeight * 0.09f, _ScreenHeight * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none)) BackButton();
        ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
        // There are five product columns, each 0.15 of the width, placed 0.16 apart at 0.105,
        // 0.265, 0.425, 0.585 and 0.745. That leaves a 0.01 gap between them. On a 1280-wide
        // screen the columns start at 134.4, 339.2, 544, 748.8 and 953.6, each 192 wide. The
        // buttons have no content of their own; icons and text are drawn over them further down.
        if (GUI.Button(new Rect(_ScreenWidth * 0.105f, _ScreenHeight * 0.27f, _ScreenWidth * 0.15f, _ScreenHeight * 0.51f), NothingString))
        {
            // GameObject.Find searches by name on every click, so an active object named "IAP"
            // must exist, or Find returns null and the call throws. SendMessage calls the method
            // with that name on that object's components. ShowIAP is cleared straight after the
            // request.
            GameObject.Find("IAP").SendMessage("BuySmallGold");
            ShowIAP = false;
        }
        if (GUI.Button(new Rect(_ScreenWidth * 0.265f, _ScreenHeight * 0.27f, _ScreenWidth * 0.15f, _ScreenHeight * 0.51f), NothingString))
        {
            GameObject.Find("IAP").SendMessage("BuyMediumGold");
            ShowIAP = false;
        }
        if (GUI.Button(new Rect(_ScreenWidth * 0.425f, _ScreenHeight * 0.27f, _ScreenWidth * 0.15f, _ScreenHeight * 0.51f), NothingString))
        {
            GameObject.Find("IAP").SendMessage("BuyBigGold");
            ShowIAP = false;
        }
        // When AlwaysDoubleBought is set, the fourth button is drawn disabled and its click never
        // returns true.
        if (SaveScript.Singleton.TempData.AlwaysDoubleBought) GUI.enabled = false;
        if (GUI.Button(new Rect(_ScreenWidth * 0.585f, _ScreenHeight * 0.27f, _ScreenWidth * 0.15f, _ScreenHeight * 0.51f), NothingString))
        {
            GameObject.Find("IAP").SendMessage("BuyAlwaysDouble");
            ShowIAP = false;
        }
        // The enabled state is reset here so the fourth button's disabled state does not carry
        // over to the fifth.
        GUI.enabled = true;
        // The fifth button is disabled while the current slot's Money equals -9999, the same
        // marker EmptyCharacter carries over. CurrentCharSave must be a valid slot index.
        if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money == -9999) GUI.enabled = false;
        if (GUI.Button(new Rect(_ScreenWidth * 0.745f, _ScreenHeight * 0.27f, _ScreenWidth * 0.15f, _ScreenHeight * 0.51f), NothingString))
        {
            GameObject.Find("IAP").SendMessage("BuyUnlimitedGold");
            ShowIAP = false;
        }
        // Re-enabled so the icons and labels below are not drawn greyed out.
        GUI.enabled = true;
        // Width and height both come from _ScreenWidth, so each icon stays square. Each icon is
        // inset 0.005 of the width inside its column.
        GUI.DrawTexture(new Rect(_ScreenWidth * 0.11f, _ScreenHeight * 0.415f, _ScreenWidth * 0.14f, _ScreenWidth * 0.14f), GUIScript.Singleton.DollarSmall);
        GUI.DrawTexture(new Rect(_ScreenWidth * 0.27f, _ScreenHeight * 0.415f, _ScreenWidth * 0.14f, _ScreenWidth * 0.14f), GUIScript.Singleton.DollarMedium);
        GUI.DrawTexture(new Rect(_ScreenWidth * 0.43f, _ScreenHeight * 0.415f, _ScreenWidth * 0.14f, _ScreenWidth * 0.14f), GUIScript.Singleton.DollarBig);
        GUI.DrawTexture(new Rect(_ScreenWidth * 0.59f, _ScreenHeight * 0.415f, _ScreenWidth * 0.14f, _ScreenWidth * 0.14f), GUIScript.Singleton.DollarTimesHalf);
        // The fifth icon is smaller (0.1) and moved down by 0.02 of the width. Its x of 0.77 plus
        // half of 0.1 gives 0.82, the centre of the 0.745 to 0.895 column.
        GUI.DrawTexture(new Rect(_ScreenWidth * 0.77f, _ScreenHeight * 0.415f + _ScreenWidth * 0.02f, _ScreenWidth * 0.1f, _ScreenWidth * 0.1f), GUIScript.Singleton.DollarUnlimited);
        ChangeSkin(GUIScript.Singleton.MyGUISkin4, 0.024f);
        // The Boo runtime's op_Addition joins the strings, giving "10.000", a line break, then
        // "coins" on the second line.
        GUI.Label(new Rect(_ScreenWidth * 0.105f, _ScreenHeight * 0.28f, _ScreenWidth * 0.15f, _ScreenHeight * 0.12f), RuntimeServices.op_Addition(RuntimeServices.op_Addition("10.000", "\r\n"), "coins"));
        GUI.Label(new Rect(_ScreenWidth * 0.265f, _ScreenHeight * 0.28f, _ScreenWidth * 0.15f, _ScreenHeight * 0.12f), RuntimeServices.op_Addition(RuntimeServices.op_Addition("22.000", "\r\n"), "coins"));
        GUI.Label(new Rect(_ScreenWidth * 0.425f, _ScreenHeight * 0.28f, _ScreenWidth * 0.15f, _ScreenHeight * 0.12f), RuntimeServices.op_Addition(RuntimeServices.op_Addition("50.000", "\r\n"), "coins"));
        GUI.Label(new Rect(_ScreenWidth * 0.585f, _ScreenHeight * 0.28f, _ScreenWidth * 0.15f, _ScreenHeight * 0.12f), RuntimeServices.op_Addition(RuntimeServices.op_Addition("Double Coins", "\r\n"), "Earned"));
        // This label is 0.19 tall instead of 0.12 because its text has three lines.
        GUI.Label(new Rect(_ScreenWidth * 0.745f, _ScreenHeight * 0.28f, _ScreenWidth * 0.15f, _ScreenHeight * 0.19f), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Infinite", "\r\n"), "coins"), "\r\n"), "+ No Ads"));
        // The label alignment belongs to the shared GUI.skin. It is saved here and put back after
        // the price labels, so later GUI code keeps its own alignment.
        TextAnchor alignment = GUI.skin.label.alignment;
        GUI.skin.label.alignment = TextAnchor.LowerCenter;
        // Prices come from IAPPrices, which needs at least five entries. The fourth column shows
        // index 4 and the fifth shows index 3, so the array order differs from the column order.
        GUI.Label(new Rect(_ScreenWidth * 0.105f, _ScreenHeight * 0.62f, _ScreenWidth * 0.15f, _ScreenHeight * 0.15f), IAPPrices[0]);
        GUI.Label(new Rect(_ScreenWidth * 0.265f, _ScreenHeight * 0.62f, _ScreenWidth * 0.15f, _ScreenHeight * 0.15f), IAPPrices[1]);
        GUI.Label(new Rect(_ScreenWidth * 0.425f, _ScreenHeight * 0.62f, _ScreenWidth * 0.15f, _ScreenHeight * 0.15f), IAPPrices[2]);
        GUI.Label(new Rect(_ScreenWidth * 0.585f, _ScreenHeight * 0.62f, _ScreenWidth * 0.15f, _ScreenHeight * 0.15f), IAPPrices[4]);
        GUI.Label(new Rect(_ScreenWidth * 0.745f, _ScreenHeight * 0.62f, _ScreenWidth * 0.15f, _ScreenHeight * 0.15f), IAPPrices[3]);
        GUI.skin.label.alignment = alignment;
    }
}
