/*
 * Draws the exit dialog and a quality-change wait box with Unity's immediate-mode GUI, and runs
 * the coroutine that switches the quality level. GUIShowExit and GUIWait size every rectangle as
 * fractions of _ScreenWidth and _ScreenHeight, and call ChangeSkin before each group of controls,
 * so their calls belong inside an OnGUI pass. The dialog's close buttons clear ShowExit, while
 * ChangeQualitySettings holds ShowGUIWait true across the quality switch. Text pieces are joined
 * with the Boo runtime's op_Addition, which concatenates them.
 */
using System.Collections;
using UnityEngine;

public partial class MenuScript : MonoBehaviour
{
    /// <summary>
    /// Covers the whole screen with GrayOverlay, then draws the layout picked by ShowExitKind; each
    /// layout has a close button that sets ShowExit to false and an Exit Game button that calls
    /// Application.Quit.
    /// </summary>
    public virtual void GUIShowExit()
    {
        // Re-enables GUI input so the dialog's buttons respond even if earlier drawing in the same
        // pass left GUI.enabled false.
        UnityEngine.GUI.enabled = true;
        // Picks the third layout below on every call, overriding any earlier value of
        // ShowExitKind.
        ShowExitKind = 2;
        UnityEngine.GUI.DrawTexture(new Rect(0, 0, _ScreenWidth, _ScreenHeight), GUIScript.Singleton.GrayOverlay);
        string labelText;
        if (ShowExitKind == 0)
        {
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
            UnityEngine.GUI.Box(new Rect(_ScreenWidth * 0.2f, _ScreenHeight * 0.14f, _ScreenWidth * 0.6f, _ScreenHeight * 0.76f), NothingString);
            ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
            // Both sides use _ScreenHeight * 0.09, so the close button is square; it starts at
            // 0.77 of the width, overlapping the top-right corner of the box, which ends at 0.8.
            if (UnityEngine.GUI.Button(new Rect(_ScreenWidth * 0.77f, _ScreenHeight * 0.11f, _ScreenHeight * 0.09f, _ScreenHeight * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
                ShowExit = false;
            ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.035f);
            labelText = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Have you tried the other <color=", OtherGameColors[0]), "> FE3D 2 "), "</color> games?");
            UnityEngine.GUI.Label(new Rect(_ScreenWidth * 0.3f, _ScreenHeight * 0.16f, _ScreenWidth * 0.4f, _ScreenHeight * 0.3f), labelText);
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
            // The two tiles mirror each other about the screen centre: the left spans centre minus
            // 0.38 to minus 0.03 screen heights and the right plus 0.03 to plus 0.38, leaving a
            // 0.06-height gap.
            if (UnityEngine.GUI.Button(new Rect(_ScreenWidth * 0.5f - _ScreenHeight * 0.38f, _ScreenHeight * 0.32f, _ScreenHeight * 0.35f, _ScreenHeight * 0.35f), OtherGameTextures[1], GUIStyle.none))
                Application.OpenURL(OtherGameLinkAnd[1]);
            if (UnityEngine.GUI.Button(new Rect(_ScreenWidth * 0.5f + _ScreenHeight * 0.03f, _ScreenHeight * 0.32f, _ScreenHeight * 0.35f, _ScreenHeight * 0.35f), OtherGameTextures[2], GUIStyle.none))
                Application.OpenURL(OtherGameLinkAnd[2]);
            ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.022f);
            labelText = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("<color=", OtherGameColors[1]), ">"), OtherGameNames[1]), "</color>");
            // Captions start at 0.69 of the height, just under the tiles, which end at 0.32 + 0.35
            // = 0.67.
            UnityEngine.GUI.Label(new Rect(_ScreenWidth * 0.5f - _ScreenHeight * 0.38f, _ScreenHeight * 0.34f + _ScreenHeight * 0.35f, _ScreenHeight * 0.38f, _ScreenHeight * 0.16f), labelText);
            labelText = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("<color=", OtherGameColors[2]), ">"), OtherGameNames[2]), "</color>");
            UnityEngine.GUI.Label(new Rect(_ScreenWidth * 0.5f + _ScreenHeight * 0.03f, _ScreenHeight * 0.34f + _ScreenHeight * 0.35f, _ScreenHeight * 0.38f, _ScreenHeight * 0.16f), labelText);
            ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
            if (UnityEngine.GUI.Button(new Rect(_ScreenWidth * 0.405f, _ScreenHeight * 0.8f, _ScreenWidth * 0.19f, _ScreenHeight * 0.08f), "Exit Game"))
                Application.Quit();
        }
        // Rating layout: a picture, an "Rate it" label and the FiveStars image share one click
        // target.
        if (ShowExitKind == 1)
        {
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
            UnityEngine.GUI.Box(new Rect(_ScreenWidth * 0.2f, _ScreenHeight * 0.1f, _ScreenWidth * 0.6f, _ScreenHeight * 0.84f), NothingString);
            ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
            if (UnityEngine.GUI.Button(new Rect(_ScreenWidth * 0.77f, _ScreenHeight * 0.07f, _ScreenHeight * 0.09f, _ScreenHeight * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
                ShowExit = false;
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
            UnityEngine.GUI.Label(new Rect(_ScreenWidth * 0.3f, _ScreenHeight * 0.18f, _ScreenWidth * 0.4f, _ScreenHeight * 0.3f), "Do you like the game?");
            UnityEngine.GUI.DrawTexture(new Rect(_ScreenWidth * 0.25f, _ScreenHeight * 0.32f, _ScreenHeight * 0.35f, _ScreenHeight * 0.35f), OtherGameTextures[0]);
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
            UnityEngine.GUI.Label(new Rect(_ScreenWidth * 0.45f, _ScreenHeight * 0.32f, _ScreenWidth * 0.3f, _ScreenHeight * 0.3f), "Rate it");
            UnityEngine.GUI.DrawTexture(new Rect(_ScreenWidth * 0.47f, _ScreenHeight * 0.44f, _ScreenWidth * 0.3f, _ScreenWidth * 0.075f), FiveStars);
            // Drawn after the picture and stars, this unstyled, textless button spans 0.25 to 0.75
            // of the width, so a click anywhere on them opens OtherGameLinkAnd[0].
            if (UnityEngine.GUI.Button(new Rect(_ScreenWidth * 0.25f, _ScreenHeight * 0.32f, _ScreenWidth * 0.5f, _ScreenHeight * 0.35f), NothingString, GUIStyle.none))
                Application.OpenURL(OtherGameLinkAnd[0]);
            ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
            if (UnityEngine.GUI.Button(new Rect(_ScreenWidth * 0.405f, _ScreenHeight * 0.8f, _ScreenWidth * 0.19f, _ScreenHeight * 0.08f), "Exit Game"))
                Application.Quit();
        }
        if (ShowExitKind == 2)
        {
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
            UnityEngine.GUI.Box(new Rect(_ScreenWidth * 0.15f, _ScreenHeight * 0.1f, _ScreenWidth * 0.7f, _ScreenHeight * 0.84f), NothingString);
            ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
            if (UnityEngine.GUI.Button(new Rect(_ScreenWidth * 0.82f, _ScreenHeight * 0.07f, _ScreenHeight * 0.09f, _ScreenHeight * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
                ShowExit = false;
            ChangeSkin(GUIScript.Singleton.MyGUISkin6, 0.032f);
            // The "\r\n" breaks the question onto two lines before the coloured title.
            labelText = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Have you tried the new ", "\r\n"), "<color="), OtherGameColors[0]), "> Street Lines: BMX"), "</color> game?");
            UnityEngine.GUI.Label(new Rect(_ScreenWidth * 0.3f, _ScreenHeight * 0.12f, _ScreenWidth * 0.4f, _ScreenHeight * 0.3f), labelText);
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
            // The ad keeps a 2:1 ratio, one screen height wide, unless that reaches 70% of the
            // width; at 1280x1024, 1024 >= 896, so it shrinks to 832x416.
            var StreetLinesAdHeight = _ScreenHeight * 0.5f;
            var StreetLinesAdWidth = _ScreenHeight * 1f;
            if (StreetLinesAdWidth >= _ScreenWidth * 0.7f)
            {
                StreetLinesAdWidth = _ScreenWidth * 0.65f;
                StreetLinesAdHeight = StreetLinesAdWidth * 0.5f;
            }
            // Centres the ad horizontally and at 55% of the screen height.
            UnityEngine.GUI.DrawTexture(new Rect(_ScreenWidth * 0.5f - StreetLinesAdWidth * 0.5f, _ScreenHeight * 0.55f - StreetLinesAdHeight * 0.5f, StreetLinesAdWidth, StreetLinesAdHeight), StreetLinesAd);
            // An invisible button over exactly the ad's rectangle makes the picture open
            // StreetLinesLinkAndroid.
            if (UnityEngine.GUI.Button(new Rect(_ScreenWidth * 0.5f - StreetLinesAdWidth * 0.5f, _ScreenHeight * 0.55f - StreetLinesAdHeight * 0.5f, StreetLinesAdWidth, StreetLinesAdHeight), string.Empty, GUIStyle.none))
                Application.OpenURL(StreetLinesLinkAndroid);
            ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
            // Sits at 0.72 of the height, under the ad area.
            UnityEngine.GUI.Label(new Rect(_ScreenWidth * 0.2f, _ScreenHeight * 0.37f + _ScreenHeight * 0.35f, _ScreenWidth * 0.6f, _ScreenHeight * 0.16f), "Try it now!");
            ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
            if (UnityEngine.GUI.Button(new Rect(_ScreenWidth * 0.405f, _ScreenHeight * 0.84f, _ScreenWidth * 0.19f, _ScreenHeight * 0.08f), "Exit Game"))
                Application.Quit();
        }
    }
    /// <summary>
    /// Raises ShowGUIWait, lets one frame pass, applies the quality level, then lowers the flag;
    /// start it with StartCoroutine for the yield to take effect.
    /// </summary>
    public virtual System.Collections.IEnumerator ChangeQualitySettings(float level)
    {
        ShowGUIWait = true;
        // Yielding null resumes on the next frame, so at least one frame is drawn with ShowGUIWait
        // true before the quality switch runs.
        yield return null;
        // The cast truncates toward zero, so a level of 2.9 selects quality index 2.
        QualitySettings.SetQualityLevel((int)level);
        ShowGUIWait = false;
    }
    /// <summary>
    /// Draws only the box and message; it does not check ShowGUIWait itself.
    /// </summary>
    public virtual void GUIWait()
    {
        ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
        UnityEngine.GUI.Box(new Rect(_ScreenWidth * 0.25f, _ScreenHeight * 0.15f, _ScreenWidth * 0.5f, _ScreenHeight * 0.78f), NothingString);
        // The two "\r\n" pieces leave a blank line between the message and "Please wait..".
        UnityEngine.GUI.Label(new Rect(_ScreenWidth * 0.31f, _ScreenHeight * 0.45f, _ScreenWidth * 0.38f, _ScreenHeight * 0.3f), Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Changing quality settings. ", "\r\n"), "\r\n"), "Please wait.."));
    }
}
