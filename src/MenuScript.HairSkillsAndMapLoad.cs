/*
 * Draws immediate-mode GUI panels for a character menu and hands menu state to a newly loaded
 * scene. The hair color picker previews colors through the CustomizationScript component, then
 * either saves the appearance or asks to buy it. The skills panel shows saved skill levels and
 * either edits them directly or builds up a pending purchase price. CurrentSkills,
 * CurrentSkillPrices and AboutToBuyPrice are shared with GetSkillsInfo, so GetSkillsInfo(true)
 * must seed them before the skills panel is drawn. LoadMap spawns a persistent MenuToMap object
 * filled with menu state, and only then loads the scene.
 */
using System;
using UnityScript.Lang;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class MenuScript : MonoBehaviour
{
    /// <summary>
    /// Draws the hair color picker. Because it uses GUI calls, it must run inside a GUI event pass,
    /// and it runs again on every pass.
    /// </summary>
    public virtual void ShowHairColors()
    {
        GUI.Box(new Rect(_ScreenWidth * .45f, _ScreenHeight * .3f, _ScreenWidth * .52f, _ScreenHeight * .45f),
            NothingString);
        ChangeSkin(GUIScript.Singleton.MyGUISkin5, .035f);
        // The price is looked up by CurrentShownItem, so HairColorPrices needs at least as many
        // entries as AllHairColorTextures.
        var hairColorPrices = ((CustomizationScript) GetComponent(typeof(CustomizationScript)))
            .HairColorPrices;
        var colorPrice = hairColorPrices[CurrentShownItem];
        GUI.Label(new Rect(_ScreenWidth * .5f, _ScreenHeight * .35f, _ScreenWidth * .45f, _ScreenHeight * .2f),
            "Change hair color");
        // RepeatButton reports true on every frame it is held. The 0.2 second gate against
        // LastChangeTime limits stepping to about five colors per second.
        if (GUI.RepeatButton(
            new Rect(_ScreenWidth * .45f, _ScreenHeight * .5f, _ScreenWidth * .05f, _ScreenWidth * .05f),
            GUIScript.Singleton.WhiteSmallerThan, GUIStyle.none))
            if (!(Time.time <= LastChangeTime + .2f))
            {
                LastChangeTime = Time.time;
                CurrentShownItem -= 1;
                // Wraps backwards to the last color. With 8 textures, stepping left from 0 gives
                // 7.
                if (CurrentShownItem < 0)
                {
                    // The preview is applied at once through ChangeHairColor, but it is only kept
                    // if a later Accept or purchase saves it.
                    CurrentShownItem = ((CustomizationScript) GetComponent(typeof(CustomizationScript)))
                        .AllHairColorTextures.Length - 1;
                }

                ((CustomizationScript) GetComponent(typeof(CustomizationScript))).ChangeHairColor(CurrentShownItem);
            }

        if (GUI.RepeatButton(
            new Rect(_ScreenWidth * .92f, _ScreenHeight * .5f, _ScreenWidth * .05f, _ScreenWidth * .05f),
            GUIScript.Singleton.WhiteBiggerThan, GUIStyle.none))
            if (!(Time.time <= LastChangeTime + .2f))
            {
                LastChangeTime = Time.time;
                CurrentShownItem += 1;
                // Wraps forwards. With 8 textures, stepping right from 7 gives 0.
                if (CurrentShownItem >= ((CustomizationScript) GetComponent(typeof(CustomizationScript)))
                        .AllHairColorTextures.Length) CurrentShownItem = 0;
                ((CustomizationScript) GetComponent(typeof(CustomizationScript))).ChangeHairColor(CurrentShownItem);
            }

        // Frames the centre tile. Tiles start at 0.51W and step 0.05857W (tile 0.04857W plus gap
        // 0.01W), so the centre tile (i=3) starts at 0.68571W. The frame starts 0.005W earlier and
        // is 0.01W wider, which leaves a 0.005W border on each side.
        GUI.DrawTexture(
            new Rect(_ScreenWidth * .68071f, _ScreenHeight * .5f - _ScreenWidth * .005f, _ScreenWidth * .05857f,
                _ScreenWidth * .05857f),
            ((CustomizationScript) GetComponent(typeof(CustomizationScript))).AllColorTextures[0]);
        var x = _ScreenWidth * .51f;
        // Shows seven tiles, with offsets from -3 to +3 around the current color, so the selected
        // color always sits in the middle slot.
        for (var i = 0; i < 7; i++)
        {
            var tileSize = _ScreenWidth * .04857f;
            // Wraps the offset index into range. With 8 colors and current 1, i=0 gives -2, which
            // becomes 6. One correction keeps the index valid as long as there are at least three
            // textures.
            var tileColor = CurrentShownItem + i - 3;
            if (tileColor >= ((CustomizationScript) GetComponent(typeof(CustomizationScript))).AllHairColorTextures.Length)
                tileColor -=
                    ((CustomizationScript) GetComponent(typeof(CustomizationScript))).AllHairColorTextures.Length;
            else if (tileColor < 0)
                tileColor +=
                    ((CustomizationScript) GetComponent(typeof(CustomizationScript))).AllHairColorTextures.Length;
            // An invisible button over each tile selects that color directly. It skips the 0.2
            // second gate that the arrow buttons use.
            if (GUI.Button(new Rect(x, _ScreenHeight * .5f, tileSize, tileSize), NothingString, GUIStyle.none))
            {
                CurrentShownItem = tileColor;
                ((CustomizationScript) GetComponent(typeof(CustomizationScript))).ChangeHairColor(CurrentShownItem);
            }

            GUI.DrawTexture(new Rect(x, _ScreenHeight * .5f, tileSize, tileSize),
                ((CustomizationScript) GetComponent(typeof(CustomizationScript))).AllHairColorTextures[tileColor]);
            x += tileSize + _ScreenWidth * .01f;
        }

        ChangeSkin(GUIScript.Singleton.MyGUISkin, .025f);
        ChangeSkin(GUIScript.Singleton.MyGUISkin2, .025f);
        // Only when Money is not -9999, the button is greyed out if the character cannot afford
        // the color or already has it saved. Both sides of the single | are evaluated, which gives
        // the same result as ||.
        if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money != -9999)
            if ((SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money < colorPrice) |
                (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].CurrentAppearance.HairColor ==
                 CurrentShownItem))
            {
                ChangeSkin(GUIScript.Singleton.MyGUISkin6, .025f);
                // GUI.enabled = false disables every control drawn after it until it is reset
                // further down, including the button below.
                GUI.enabled = false;
            }

        // When Money equals -9999, no purchase is made. Accept saves the appearance straight away
        // and sets UpgradeMenu to 12.
        if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money == -9999)
        {
            if (GUI.Button(
                new Rect(_ScreenWidth * .755f, _ScreenHeight * .87f, _ScreenWidth * .115f, _ScreenHeight * .08f),
                "Accept"))
            {
                ((CustomizationScript) GetComponent(typeof(CustomizationScript))).SaveAppearance();
                UpgradeMenu = 12;
            }
        }
        else if (GUI.Button(
            new Rect(_ScreenWidth * .755f, _ScreenHeight * .87f, _ScreenWidth * .115f, _ScreenHeight * .08f),
            "Color"))
        {
            // Records the price and sets ShowBuy to 4. Nothing is bought or saved here.
            AboutToBuyPrice = colorPrice;
            ShowBuy = 4;
        }

        // The price is shown even when the button is disabled.
        ShowPrice(colorPrice);
        // Re-enables GUI so that controls drawn later in the same pass are not left greyed out.
        GUI.enabled = true;
        ChangeSkin(GUIScript.Singleton.MyGUISkin, .025f);
    }

    /// <summary>
    /// Sets each skill's next-level price in tiers: 200 + 50 × floor(level / 10), topping out at
    /// 650 for level 90 and above. For example, level 37 costs 350 and level 95 costs 650. The loop
    /// runs over CurrentSkillPrices.Length, so CurrentSkills and the saved Skills array must be at
    /// least that long.
    /// </summary>
    public virtual void GetSkillsInfo(bool changeCurSkill)
    {
        for (var i = 0; i < CurrentSkillPrices.Length; i++)
        {
            // With true, pending levels are reloaded from the saved character and the pending
            // total is cleared. With false, prices are recomputed from the pending levels as they
            // are.
            if (changeCurSkill)
            {
                AboutToBuyPrice = 0;
                CurrentSkills[i] = SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[i];
            }

            if (CurrentSkills[i] < 10)
                CurrentSkillPrices[i] = 200;
            else if (CurrentSkills[i] < 20)
                CurrentSkillPrices[i] = 250;
            else if (CurrentSkills[i] < 30)
                CurrentSkillPrices[i] = 300;
            else if (CurrentSkills[i] < 40)
                CurrentSkillPrices[i] = 350;
            else if (CurrentSkills[i] < 50)
                CurrentSkillPrices[i] = 400;
            else if (CurrentSkills[i] < 60)
                CurrentSkillPrices[i] = 450;
            else if (CurrentSkills[i] < 70)
                CurrentSkillPrices[i] = 500;
            else if (CurrentSkills[i] < 80)
                CurrentSkillPrices[i] = 550;
            else if (CurrentSkills[i] < 90)
                CurrentSkillPrices[i] = 600;
            else CurrentSkillPrices[i] = 650;
        }
    }

    /// <summary>
    /// Draws five skill rows (Jump, Air, Spin, Speed, Balance), spaced 0.09 of screen height apart.
    /// Each row has a track, bars for the pending and saved levels, and controls. The controls are
    /// +/- edit buttons when Money is -9999, and paid increment buttons otherwise.
    /// </summary>
    public virtual void GUISkaterSkills()
    {
        // Shows the running total of pending purchases at the top of the panel.
        ShowPrice(AboutToBuyPrice);
        ChangeSkin(GUIScript.Singleton.MyGUISkin3, .02f);
        var xp = _ScreenWidth * .45f;
        var wdt = _ScreenWidth * .1f;
        var hgt = _ScreenHeight * .1f;
        GUI.Label(new Rect(xp, _ScreenHeight * .32f, wdt, hgt), "Jump");
        GUI.Label(new Rect(xp, _ScreenHeight * .41f, wdt, hgt), "Air");
        GUI.Label(new Rect(xp, _ScreenHeight * .5f, wdt, hgt), "Spin");
        GUI.Label(new Rect(xp, _ScreenHeight * .59f, wdt, hgt), "Speed");
        GUI.Label(new Rect(xp, _ScreenHeight * .68f, wdt, hgt), "Balance");
        ChangeSkin(GUIScript.Singleton.MyGUISkin2, .025f);
        xp = _ScreenWidth * .55f;
        wdt = _ScreenWidth * .2f;
        hgt = _ScreenHeight * .02f;
        // Empty tracks 0.2W wide. A full bar at level 100 fills the whole track.
        GUI.Box(new Rect(xp, _ScreenHeight * .33f, wdt, hgt), NothingString);
        GUI.Box(new Rect(xp, _ScreenHeight * .42f, wdt, hgt), NothingString);
        GUI.Box(new Rect(xp, _ScreenHeight * .51f, wdt, hgt), NothingString);
        GUI.Box(new Rect(xp, _ScreenHeight * .6f, wdt, hgt), NothingString);
        GUI.Box(new Rect(xp, _ScreenHeight * .69f, wdt, hgt), NothingString);
        float barWidth;
        // In purchase mode, bars for the pending levels are drawn first so that the saved-level
        // bars drawn later lie on top of them. Only the unpaid increase stays visible past the end
        // of the saved bar.
        if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money != -9999)
        {
            ChangeSkin(GUIScript.Singleton.MyGUISkin6, .025f);
            // Width is 0.2W / 100 per level. On a 1000 px wide screen, level 40 gives an 80 px
            // bar. Zero-width bars are skipped instead of being drawn as empty boxes.
            barWidth = _ScreenWidth * .2f / 100f * CurrentSkills[0];
            if (!(barWidth <= 0))
                GUI.Box(new Rect(_ScreenWidth * .551f, _ScreenHeight * .33f, barWidth, _ScreenHeight * .02f),
                    NothingString);
            barWidth = _ScreenWidth * .2f / 100f * CurrentSkills[1];
            if (!(barWidth <= 0))
                GUI.Box(new Rect(_ScreenWidth * .551f, _ScreenHeight * .42f, barWidth, _ScreenHeight * .02f),
                    NothingString);
            barWidth = _ScreenWidth * .2f / 100f * CurrentSkills[2];
            if (!(barWidth <= 0))
                GUI.Box(new Rect(_ScreenWidth * .551f, _ScreenHeight * .51f, barWidth, _ScreenHeight * .02f),
                    NothingString);
            barWidth = _ScreenWidth * .2f / 100f * CurrentSkills[3];
            if (!(barWidth <= 0))
                GUI.Box(new Rect(_ScreenWidth * .551f, _ScreenHeight * .6f, barWidth, _ScreenHeight * .02f),
                    NothingString);
            barWidth = _ScreenWidth * .2f / 100f * CurrentSkills[4];
            if (!(barWidth <= 0))
                GUI.Box(new Rect(_ScreenWidth * .551f, _ScreenHeight * .69f, barWidth, _ScreenHeight * .02f),
                    NothingString);
        }

        // Saved levels come from the character's temp data and are drawn in every mode.
        ChangeSkin(GUIScript.Singleton.MyGUISkin3, .025f);
        barWidth = _ScreenWidth * .2f / 100f *
               SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[0];
        if (!(barWidth <= 0))
            GUI.Box(new Rect(_ScreenWidth * .551f, _ScreenHeight * .33f, barWidth, _ScreenHeight * .02f),
                NothingString);
        barWidth = _ScreenWidth * .2f / 100f *
               SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[1];
        if (!(barWidth <= 0))
            GUI.Box(new Rect(_ScreenWidth * .551f, _ScreenHeight * .42f, barWidth, _ScreenHeight * .02f),
                NothingString);
        barWidth = _ScreenWidth * .2f / 100f *
               SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[2];
        if (!(barWidth <= 0))
            GUI.Box(new Rect(_ScreenWidth * .551f, _ScreenHeight * .51f, barWidth, _ScreenHeight * .02f),
                NothingString);
        barWidth = _ScreenWidth * .2f / 100f *
               SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[3];
        if (!(barWidth <= 0))
            GUI.Box(new Rect(_ScreenWidth * .551f, _ScreenHeight * .6f, barWidth, _ScreenHeight * .02f),
                NothingString);
        barWidth = _ScreenWidth * .2f / 100f *
               SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[4];
        if (!(barWidth <= 0))
            GUI.Box(new Rect(_ScreenWidth * .551f, _ScreenHeight * .69f, barWidth, _ScreenHeight * .02f),
                NothingString);
        ChangeSkin(GUIScript.Singleton.MyGUISkin2, .025f);
        // Direct edit mode writes straight into the saved character's temp data, with each skill
        // clamped to 0..100. Nothing is charged, and CurrentSkills is not touched.
        if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money == -9999)
        {
            if (GUI.Button(new Rect(_ScreenWidth * .8f, _ScreenHeight * .3f, _ScreenWidth * .05f, _ScreenHeight * .08f),
                "-"))
                if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[0] > 0)
                    SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[0] =
                        SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[0] - 1;

            if (GUI.Button(
                new Rect(_ScreenWidth * .85f, _ScreenHeight * .3f, _ScreenWidth * .05f, _ScreenHeight * .08f), "+"))
                if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[0] < 100)
                    SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[0] =
                        SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[0] + 1;

            if (GUI.Button(
                new Rect(_ScreenWidth * .8f, _ScreenHeight * .39f, _ScreenWidth * .05f, _ScreenHeight * .08f), "-"))
                if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[1] > 0)
                    SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[1] =
                        SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[1] - 1;

            if (GUI.Button(
                new Rect(_ScreenWidth * .85f, _ScreenHeight * .39f, _ScreenWidth * .05f, _ScreenHeight * .08f), "+"))
                if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[1] < 100)
                    SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[1] =
                        SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[1] + 1;

            if (GUI.Button(new Rect(_ScreenWidth * .8f, _ScreenHeight * .48f, _ScreenWidth * .05f, _ScreenHeight * .08f),
                "-"))
                if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[2] > 0)
                    SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[2] =
                        SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[2] - 1;

            if (GUI.Button(
                new Rect(_ScreenWidth * .85f, _ScreenHeight * .48f, _ScreenWidth * .05f, _ScreenHeight * .08f), "+"))
                if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[2] < 100)
                    SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[2] =
                        SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[2] + 1;

            if (GUI.Button(new Rect(_ScreenWidth * .8f, _ScreenHeight * .57f, _ScreenWidth * .05f, _ScreenHeight * .08f),
                "-"))
                if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[3] > 0)
                    SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[3] =
                        SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[3] - 1;

            if (GUI.Button(
                new Rect(_ScreenWidth * .85f, _ScreenHeight * .57f, _ScreenWidth * .05f, _ScreenHeight * .08f), "+"))
                if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[3] < 100)
                    SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[3] =
                        SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[3] + 1;

            if (GUI.Button(new Rect(_ScreenWidth * .8f, _ScreenHeight * .66f, _ScreenWidth * .05f, _ScreenHeight * .08f),
                "-"))
                if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[4] > 0)
                    SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[4] =
                        SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[4] - 1;

            if (GUI.Button(
                new Rect(_ScreenWidth * .85f, _ScreenHeight * .66f, _ScreenWidth * .05f, _ScreenHeight * .08f), "+"))
                if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[4] < 100)
                    SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[4] =
                        SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Skills[4] + 1;

            // Accept leaves the panel by setting UpgradeMenu to 0 and saves the edited temp data
            // with SaveFromTempData(true).
            if (GUI.Button(
                new Rect(_ScreenWidth * .755f, _ScreenHeight * .87f, _ScreenWidth * .115f, _ScreenHeight * .08f),
                "Accept"))
            {
                UpgradeMenu = 0;
                SaveScript.Singleton.SaveFromTempData(true);
            }

            GUI.enabled = true;
        }
        else
        {
            // Paid mode: each click raises the pending level by one and adds the price of the
            // current tier, and is ignored once the pending level reaches 100. The button text is
            // empty because the price label is drawn over it further down.
            if (GUI.Button(new Rect(_ScreenWidth * .8f, _ScreenHeight * .3f, _ScreenWidth * .1f, _ScreenHeight * .08f),
                NothingString))
                if (CurrentSkills[0] < 100)
                {
                    CurrentSkills[0] = CurrentSkills[0] + 1;
                    AboutToBuyPrice += CurrentSkillPrices[0];
                    // Reprices from the new pending level, so crossing a tier raises the cost of
                    // the next click. From level 9, one click adds 200; the next click, at level
                    // 10, adds 250.
                    GetSkillsInfo(false);
                }

            ChangeSkin(GUIScript.Singleton.MyGUISkin2, .025f);
            if (GUI.Button(
                new Rect(_ScreenWidth * .8f, _ScreenHeight * .39f, _ScreenWidth * .1f, _ScreenHeight * .08f),
                NothingString))
                if (CurrentSkills[1] < 100)
                {
                    CurrentSkills[1] = CurrentSkills[1] + 1;
                    AboutToBuyPrice += CurrentSkillPrices[1];
                    GetSkillsInfo(false);
                }

            ChangeSkin(GUIScript.Singleton.MyGUISkin2, .025f);
            if (GUI.Button(
                new Rect(_ScreenWidth * .8f, _ScreenHeight * .48f, _ScreenWidth * .1f, _ScreenHeight * .08f),
                NothingString))
                if (CurrentSkills[2] < 100)
                {
                    CurrentSkills[2] = CurrentSkills[2] + 1;
                    AboutToBuyPrice += CurrentSkillPrices[2];
                    GetSkillsInfo(false);
                }

            ChangeSkin(GUIScript.Singleton.MyGUISkin2, .025f);
            if (GUI.Button(
                new Rect(_ScreenWidth * .8f, _ScreenHeight * .57f, _ScreenWidth * .1f, _ScreenHeight * .08f),
                NothingString))
                if (CurrentSkills[3] < 100)
                {
                    CurrentSkills[3] = CurrentSkills[3] + 1;
                    AboutToBuyPrice += CurrentSkillPrices[3];
                    GetSkillsInfo(false);
                }

            ChangeSkin(GUIScript.Singleton.MyGUISkin2, .025f);
            if (GUI.Button(
                new Rect(_ScreenWidth * .8f, _ScreenHeight * .66f, _ScreenWidth * .1f, _ScreenHeight * .08f),
                NothingString))
                if (CurrentSkills[4] < 100)
                {
                    CurrentSkills[4] = CurrentSkills[4] + 1;
                    AboutToBuyPrice += CurrentSkillPrices[4];
                    GetSkillsInfo(false);
                }

            // Shows the price of each row's next level, with a money icon to its right.
            ChangeSkin(GUIScript.Singleton.MyGUISkin4, .02f);
            GUI.Label(new Rect(_ScreenWidth * .8f, _ScreenHeight * .315f, _ScreenWidth * .06f, _ScreenHeight * .08f),
                CurrentSkillPrices[0].ToString());
            GUI.Label(new Rect(_ScreenWidth * .8f, _ScreenHeight * .405f, _ScreenWidth * .06f, _ScreenHeight * .08f),
                CurrentSkillPrices[1].ToString());
            GUI.Label(new Rect(_ScreenWidth * .8f, _ScreenHeight * .495f, _ScreenWidth * .06f, _ScreenHeight * .08f),
                CurrentSkillPrices[2].ToString());
            GUI.Label(new Rect(_ScreenWidth * .8f, _ScreenHeight * .585f, _ScreenWidth * .06f, _ScreenHeight * .08f),
                CurrentSkillPrices[3].ToString());
            GUI.Label(new Rect(_ScreenWidth * .8f, _ScreenHeight * .675f, _ScreenWidth * .06f, _ScreenHeight * .08f),
                CurrentSkillPrices[4].ToString());
            GUI.DrawTexture(
                new Rect(_ScreenWidth * .9f - _ScreenHeight * .073f, _ScreenHeight * .31f, _ScreenHeight * .06f,
                    _ScreenHeight * .06f), GUIScript.Singleton.BlackMoneyIcon);
            GUI.DrawTexture(
                new Rect(_ScreenWidth * .9f - _ScreenHeight * .073f, _ScreenHeight * .4f, _ScreenHeight * .06f,
                    _ScreenHeight * .06f), GUIScript.Singleton.BlackMoneyIcon);
            GUI.DrawTexture(
                new Rect(_ScreenWidth * .9f - _ScreenHeight * .073f, _ScreenHeight * .49f, _ScreenHeight * .06f,
                    _ScreenHeight * .06f), GUIScript.Singleton.BlackMoneyIcon);
            GUI.DrawTexture(
                new Rect(_ScreenWidth * .9f - _ScreenHeight * .073f, _ScreenHeight * .58f, _ScreenHeight * .06f,
                    _ScreenHeight * .06f), GUIScript.Singleton.BlackMoneyIcon);
            GUI.DrawTexture(
                new Rect(_ScreenWidth * .9f - _ScreenHeight * .073f, _ScreenHeight * .67f, _ScreenHeight * .06f,
                    _ScreenHeight * .06f), GUIScript.Singleton.BlackMoneyIcon);
            ChangeSkin(GUIScript.Singleton.MyGUISkin2, .02f);
            // Buy stays disabled until at least one level is pending.
            if (AboutToBuyPrice == 0) GUI.enabled = false;
            // Buy only sets ShowBuy to 10. The pending levels and AboutToBuyPrice stay in the
            // shared fields, where that flow can read them.
            if (GUI.Button(
                new Rect(_ScreenWidth * .755f, _ScreenHeight * .87f, _ScreenWidth * .115f, _ScreenHeight * .08f),
                "Buy")) ShowBuy = 10;
            GUI.enabled = true;
        }
    }

    /// <summary>
    /// Starts a map. An index greater than MapTextures.Length switches CurrentGameMode to 2, and
    /// any nonzero tutorial loads scene index 1 whatever val is.
    /// </summary>
    public virtual void LoadMap(int val, int tutorial)
    {
        if (val > MapTextures.Length) CurrentGameMode = 2;
        menuMusicScript.ShowNameUntill = 0;
        // The carrier object must be created and marked to survive loading before LoadScene runs,
        // because the new scene reads menu state from it.
        SpawnMenuToMap(tutorial);
        // Sets ShowLoad to true before starting the scene load.
        ShowLoad = true;
        if (tutorial == 0)
            SceneManager.LoadScene(val);
        else
            SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Creates a MenuToMap object at this object's position and marks it to survive scene loads. It
    /// then fills it with the names of objects tagged EnabledItem, the game mode, the play GUI
    /// layout, the tutorial flag and the character's challenge values.
    /// </summary>
    public virtual void SpawnMenuToMap(int tutorial)
    {
        var menuToMapTransform = Instantiate(MenuToMapPfb, this.transform.position, this.transform.rotation).transform;
        DontDestroyOnLoad(menuToMapTransform);
        var gameObjectsWithTag = GameObject.FindGameObjectsWithTag("EnabledItem");
        int i;
        // Names are stored by the order FindGameObjectsWithTag returns them, so ItemNamesEnabled
        // must hold at least as many entries as there are tagged objects.
        for (i = 0; i < gameObjectsWithTag.Length; i++)
            ((MenuToMap) menuToMapTransform.GetComponent(typeof(MenuToMap))).ItemNamesEnabled[i] =
                gameObjectsWithTag[i].name;
        ((MenuToMap) menuToMapTransform.GetComponent(typeof(MenuToMap))).GameMode = CurrentGameMode;
        ((MenuToMap) menuToMapTransform.GetComponent(typeof(MenuToMap))).GUIPositions = PlayGUIPositions;
        ((MenuToMap) menuToMapTransform.GetComponent(typeof(MenuToMap))).GUISizes = PlayGUISizes;
        ((MenuToMap) menuToMapTransform.GetComponent(typeof(MenuToMap))).Tutorial = tutorial;
        // Challenge values are copied one by one, so NewChalVals must be at least as long as the
        // saved Challenges array.
        for (i = 0;
            i < SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Challenges.Length;
            i++)
            ((MenuToMap) menuToMapTransform.GetComponent(typeof(MenuToMap))).NewChalVals[i] =
                SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Challenges[i];
    }

    /// <summary>
    /// Parses the text that Unity's Color.ToString produces, such as "RGBA(1.000, 0.500, 0.000,
    /// 1.000)", back into a Color, giving r=1, g=0.5, b=0, a=1.
    /// </summary>
    public virtual Color StringToColor(string val)
    {
        val = val.Replace("RGBA(", NothingString);
        val = val.Replace(")", NothingString);
        // Splitting on commas leaves leading spaces on each part, and float.Parse accepts these by
        // default. Fewer than four parts makes the index below throw.
        var strArray = val.Split(char.Parse(","));
        var color = new Color();
        var index = 0;
        while (index < 4)
        {
            // Color's indexer maps 0 to 3 onto r, g, b and a, in that order.
            color[index] = float.Parse(strArray[index]);
            index++;
        }

        return color;
    }

    public virtual void Main()
    {
    }

    [Serializable]
    internal sealed partial class MenuRoutine : GenericGenerator<object>
    {
        /// <summary>
        /// The MenuScript whose Start method this generator wraps.
        /// </summary>
        internal MenuScript self;

        public MenuRoutine(MenuScript self_)
        {
            self = self_;
        }

        /// <summary>
        /// Each enumeration builds a new enumerator, which calls Start() again instead of resuming
        /// an earlier run.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new MenuRoutineEnumerator(self);
        }

        [Serializable]
        internal sealed partial class MenuRoutineEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal int intValue;
            internal float floatValue1;
            internal float floatValue2;
            internal float floatValue3;
            internal MenuScript self;
            /// <summary>
            /// The enumerator returned by Start(), which this wrapper steps through.
            /// </summary>
            internal IEnumerator start;

            public MenuRoutineEnumerator(MenuScript self_)
            {
                self = self_;
                start = self_.Start();
            }

            public override bool MoveNext()
            {
                // Advances Start's enumerator and, while it still has items, passes its current
                // value on through Yield with state 1. When Start's enumerator ends, this one
                // returns false and ends too.
                return start.MoveNext() && Yield(1, start.Current);
            }
        }
    }
}
