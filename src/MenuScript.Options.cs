/*
 * Draws the options menus with Unity's immediate-mode GUI and saves each choice to PlayerPrefs as
 * it is made. The field ShowOptions decides which panel is drawn: 1 is the main list, 11 is
 * controls, 12 is graphics and 13 is sound. The value 31 hands control to the camera-options panel
 * in GUIThirdPersonOptions, whose close and Accept buttons set ShowOptions back to 1. Both GUI
 * methods use GUI.Button and GUI.HorizontalSlider, so they must run inside an OnGUI pass.
 * LoadChallenges is separate: it turns the current character's saved challenge progress into a
 * per-type count of thresholds reached.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public partial class MenuScript : MonoBehaviour
{
    /// <summary>
    /// The panel checks are separate if statements, not else-if, and they run in order. If a button
    /// moves ShowOptions from 1 to 11, 12 or 13, the new panel is drawn in the same pass, because
    /// its check comes later. A close button that sets ShowOptions back to 1 only shows the main
    /// list on the next pass, because the check for 1 has already run.
    /// </summary>
    public virtual void GUIOptions()
    {
        // Turns input back on before drawing, so a panel is not left greyed out by a GUI.enabled =
        // false set earlier. The sound panel relies on the same reset at its end.
        GUI.enabled = true;
        GUI.DrawTexture(new Rect(0, 0, _ScreenWidth, _ScreenHeight), GUIScript.Singleton.GrayOverlay);
        // Main list. Every button only changes ShowOptions or starts a mode, and writes nothing to
        // PlayerPrefs.
        if (ShowOptions == 1)
        {
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
            GUI.Box(new Rect(_ScreenWidth * 0.34f, _ScreenHeight * 0.15f, _ScreenWidth * 0.32f, _ScreenHeight * 0.68f), NothingString);
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
            GUI.Label(new Rect(_ScreenWidth * 0.25f, _ScreenHeight * 0.18f, _ScreenWidth * 0.5f, _ScreenHeight * 0.41f), "Options");
            ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
            if (GUI.Button(new Rect(_ScreenWidth * 0.35f, _ScreenHeight * 0.3f, _ScreenWidth * 0.3f, _ScreenHeight * 0.08f), "Camera Options"))
            {
                // Moves to the camera panel. StartCamOptions runs first, then CircleTrans is shown
                // and BackgroundTrans is hidden. GUIThirdPersonOptions undoes this with
                // StopCamOptions(true).
                ShowOptions = 31;
                StartCamOptions();
                CircleTrans.gameObject.SetActive(true);
                BackgroundTrans.gameObject.SetActive(false);
            }
            if (GUI.Button(new Rect(_ScreenWidth * 0.35f, _ScreenHeight * 0.4f, _ScreenWidth * 0.3f, _ScreenHeight * 0.08f), "Controls"))
                ShowOptions = 11;
            if ((GUI.Button(new Rect(_ScreenWidth * 0.35f, _ScreenHeight * 0.5f, _ScreenWidth * 0.3f, _ScreenHeight * 0.08f), "Graphics Quality")))
                ShowOptions = 12;
            if (GUI.Button(new Rect(_ScreenWidth * 0.35f, _ScreenHeight * 0.6f, _ScreenWidth * 0.3f, _ScreenHeight * 0.08f), "Sound Options"))
                ShowOptions = 13;
            if (GUI.Button(new Rect(_ScreenWidth * 0.35f, _ScreenHeight * 0.7f, _ScreenWidth * 0.3f, _ScreenHeight * 0.08f), "Custom GUI"))
            {
                LoadGUI();
                // Moves Model to the pose of the scene object at "Positions/GUIChangePosition".
                // GameObject.Find is called once for the position and once for the rotation, and
                // it throws if that object is missing.
                Model.position = GameObject.Find("Positions/GUIChangePosition").transform.position;
                Model.rotation = GameObject.Find("Positions/GUIChangePosition").transform.rotation;
                BlackOverlay.SetActive(true);
                ShowCustomizeGUI = true;
            }
            // The close icon is a square, 0.09 of the screen height on each side. It is shifted
            // left by half its size so it sits centred on the box's right edge at 0.66 width. For
            // example, at 1920x1080 its x is 1267.2 - 48.6 = 1218.6 and it is 97.2 pixels wide.
            if (GUI.Button(new Rect(_ScreenWidth * 0.66f - _ScreenHeight * 0.045f, _ScreenHeight * 0.12f, _ScreenHeight * 0.09f, _ScreenHeight * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
                ShowOptions = 0;
        }
        // Controls panel. Each setting is a row of buttons. The button that matches the current
        // value is drawn with MyGUISkin2 and the others with MyGUISkin3, so the skin shows which
        // choice is active.
        if (ShowOptions == 11)
        {
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
            GUI.Box(new Rect(_ScreenWidth * 0.29f, _ScreenHeight * 0.15f, _ScreenWidth * 0.42f, _ScreenHeight * 0.78f), NothingString);
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
            GUI.Label(new Rect(_ScreenWidth * 0.25f, _ScreenHeight * 0.18f, _ScreenWidth * 0.5f, _ScreenHeight * 0.41f), "Controls");
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
            GUI.Label(new Rect(_ScreenWidth * 0.25f, _ScreenHeight * 0.33f, _ScreenWidth * 0.5f, _ScreenHeight * 0.41f), "Control With");
            GUI.Label(new Rect(_ScreenWidth * 0.25f, _ScreenHeight * 0.53f, _ScreenWidth * 0.5f, _ScreenHeight * 0.41f), "To Change Trick Page");
            GUI.Label(new Rect(_ScreenWidth * 0.25f, _ScreenHeight * 0.73f, _ScreenWidth * 0.5f, _ScreenHeight * 0.41f), "To Fly Out Over Ramp");
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
            // A ControlWith value other than 0, 1 or 2 draws all three buttons with MyGUISkin3, so
            // none looks selected.
            if (ControlWith == 0)
                ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
            else
                ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            if (GUI.Button(new Rect(_ScreenWidth * 0.3f, _ScreenHeight * 0.4f, _ScreenWidth * 0.13f, _ScreenHeight * 0.08f), "Gyroscope"))
            {
                // Gyroscope clears entries 6 and 7 of both ShownWhileGrounded and ShownWhileInAir,
                // while Joystick and Buttons set them. The flags are changed before LoadDefaultGUI
                // and SaveGUI run. Pressing the choice that is already active runs all of these
                // steps again, because these buttons are not guarded by the current value.
                ShownWhileGrounded[6] = false;
                ShownWhileGrounded[7] = false;
                ShownWhileInAir[6] = false;
                ShownWhileInAir[7] = false;
                ControlWith = 0;
                PlayerPrefs.SetInt("ControlWith", 0);
                LoadDefaultGUI();
                SaveGUI();
            }
            if (ControlWith == 1)
                ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
            else
                ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            if (GUI.Button(new Rect(_ScreenWidth * 0.435f, _ScreenHeight * 0.4f, _ScreenWidth * 0.13f, _ScreenHeight * 0.08f), "Joystick"))
            {
                ShownWhileGrounded[6] = true;
                ShownWhileGrounded[7] = true;
                ShownWhileInAir[6] = true;
                ShownWhileInAir[7] = true;
                ControlWith = 1;
                PlayerPrefs.SetInt("ControlWith", 1);
                LoadDefaultGUI();
                SaveGUI();
            }
            if (ControlWith == 2)
                ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
            else
                ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            if (GUI.Button(new Rect(_ScreenWidth * 0.57f, _ScreenHeight * 0.4f, _ScreenWidth * 0.13f, _ScreenHeight * 0.08f), "Buttons"))
            {
                ShownWhileGrounded[6] = true;
                ShownWhileGrounded[7] = true;
                ShownWhileInAir[6] = true;
                ShownWhileInAir[7] = true;
                ControlWith = 2;
                PlayerPrefs.SetInt("ControlWith", 2);
                LoadDefaultGUI();
                SaveGUI();
            }
            // Like the control buttons, both trick-page choices call LoadDefaultGUI and then
            // SaveGUI after saving the preference.
            if (ToChangeTrickPage == 0)
                ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
            else
                ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            if (GUI.Button(new Rect(_ScreenWidth * 0.3f, _ScreenHeight * 0.6f, _ScreenWidth * 0.19f, _ScreenHeight * 0.08f), "1/2 Buttons"))
            {
                ToChangeTrickPage = 0;
                PlayerPrefs.SetInt("ToChangeTrickPage", 0);
                LoadDefaultGUI();
                SaveGUI();
            }
            if (ToChangeTrickPage == 1)
                ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
            else
                ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            if (GUI.Button(new Rect(_ScreenWidth * 0.51f, _ScreenHeight * 0.6f, _ScreenWidth * 0.19f, _ScreenHeight * 0.08f), "Star Button"))
            {
                ToChangeTrickPage = 1;
                PlayerPrefs.SetInt("ToChangeTrickPage", 1);
                LoadDefaultGUI();
                SaveGUI();
            }
            if (ToFlyOut == 0)
                ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
            else
                ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            // The fly-out choice only stores its value. Unlike the other two rows, it does not
            // call LoadDefaultGUI or SaveGUI.
            if (GUI.Button(new Rect(_ScreenWidth * 0.3f, _ScreenHeight * 0.8f, _ScreenWidth * 0.19f, _ScreenHeight * 0.08f), "Press Down"))
            {
                ToFlyOut = 0;
                PlayerPrefs.SetInt("ToFlyOut", 0);
            }
            if (ToFlyOut == 1)
                ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
            else
                ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            if (GUI.Button(new Rect(_ScreenWidth * 0.51f, _ScreenHeight * 0.8f, _ScreenWidth * 0.19f, _ScreenHeight * 0.08f), "Dont Crouch"))
            {
                ToFlyOut = 1;
                PlayerPrefs.SetInt("ToFlyOut", 1);
            }
            if (GUI.Button(new Rect(_ScreenWidth * 0.71f - _ScreenHeight * 0.045f, _ScreenHeight * 0.12f, _ScreenHeight * 0.09f, _ScreenHeight * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
                ShowOptions = 1;
        }
        // Graphics panel. Each quality button is guarded by "&& Quality != n". GUI.Button is still
        // evaluated first, so the button is always drawn, but pressing the choice that is already
        // active does nothing.
        if (ShowOptions == 12)
        {
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
            GUI.Box(new Rect(_ScreenWidth * 0.29f, _ScreenHeight * 0.15f, _ScreenWidth * 0.42f, _ScreenHeight * 0.68f), NothingString);
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
            GUI.Label(new Rect(_ScreenWidth * 0.25f, _ScreenHeight * 0.18f, _ScreenWidth * 0.5f, _ScreenHeight * 0.41f), "Graphics Quality");
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
            if (Quality == 3)
                ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
            else
                ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            // The Quality numbering runs opposite to the argument given to ChangeQualitySettings:
            // 3 (Very Low) passes 0, 2 (Low) passes 0, 1 (Medium) passes 2 and 0 (High) passes 3.
            // Very Low and Low differ only in rendering path: VertexLit versus Forward.
            if (GUI.Button(new Rect(_ScreenWidth * 0.35f, _ScreenHeight * 0.28f, _ScreenWidth * 0.3f, _ScreenHeight * 0.08f), "Very Low") && Quality != 3)
            {
                GUIWait();
                Quality = 3;
                PlayerPrefs.SetInt("Quality", 3);
                // GUIWait is called before the coroutine starts. Camera.main must exist, or the
                // rendering-path check throws.
                StartCoroutine(ChangeQualitySettings(0));
                if (Camera.main.renderingPath != RenderingPath.VertexLit)
                    Camera.main.renderingPath = RenderingPath.VertexLit;
            }
            if (Quality == 2)
                ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
            else
                ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            if (GUI.Button(new Rect(_ScreenWidth * 0.35f, _ScreenHeight * 0.37f, _ScreenWidth * 0.3f, _ScreenHeight * 0.08f), "Low") && Quality != 2)
            {
                GUIWait();
                Quality = 2;
                PlayerPrefs.SetInt("Quality", 2);
                StartCoroutine(ChangeQualitySettings(0));
                if (Camera.main.renderingPath != RenderingPath.Forward)
                    Camera.main.renderingPath = RenderingPath.Forward;
            }
            if (Quality == 1)
                ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
            else
                ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            // Medium and High both set the Forward path, so switching to them from Very Low also
            // undoes VertexLit.
            if (GUI.Button(new Rect(_ScreenWidth * 0.35f, _ScreenHeight * 0.46f, _ScreenWidth * 0.3f, _ScreenHeight * 0.08f), "Medium") && Quality != 1)
            {
                GUIWait();
                Quality = 1;
                PlayerPrefs.SetInt("Quality", 1);
                StartCoroutine(ChangeQualitySettings(2));
                if (Camera.main.renderingPath != RenderingPath.Forward)
                    Camera.main.renderingPath = RenderingPath.Forward;
            }
            if (Quality == 0)
                ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
            else
                ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            if (GUI.Button(new Rect(_ScreenWidth * 0.35f, _ScreenHeight * 0.55f, _ScreenWidth * 0.3f, _ScreenHeight * 0.08f), "High") && Quality != 0)
            {
                GUIWait();
                Quality = 0;
                PlayerPrefs.SetInt("Quality", 0);
                StartCoroutine(ChangeQualitySettings(3));
                if (Camera.main.renderingPath != RenderingPath.Forward)
                    Camera.main.renderingPath = RenderingPath.Forward;
            }
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
            GUI.Label(new Rect(_ScreenWidth * 0.3f, _ScreenHeight * 0.66f, _ScreenWidth * 0.4f, _ScreenHeight * 0.1f), "Battery saver");
            if (BatterySaver == 1)
                ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
            else
                ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            // BatterySaver uses 1 for a 30 FPS cap and 2 for 60 FPS, applied at once through
            // Application.targetFrameRate. Any other stored value, such as 0, highlights neither
            // button.
            if (GUI.Button(new Rect(_ScreenWidth * 0.31f, _ScreenHeight * 0.73f, _ScreenWidth * 0.18f, _ScreenHeight * 0.08f), "On - 30 FPS") && BatterySaver != 1)
            {
                BatterySaver = 1;
                PlayerPrefs.SetInt("BatterySaver", 1);
                Application.targetFrameRate = 30;
            }
            if (BatterySaver == 2)
                ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
            else
                ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            if (GUI.Button(new Rect(_ScreenWidth * 0.51f, _ScreenHeight * 0.73f, _ScreenWidth * 0.18f, _ScreenHeight * 0.08f), "Off - 60 FPS") && BatterySaver != 2)
            {
                BatterySaver = 2;
                PlayerPrefs.SetInt("BatterySaver", 2);
                Application.targetFrameRate = 60;
            }
            if (GUI.Button(new Rect(_ScreenWidth * 0.71f - _ScreenHeight * 0.045f, _ScreenHeight * 0.12f, _ScreenHeight * 0.09f, _ScreenHeight * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
                ShowOptions = 1;
        }
        // Sound panel. Mute is the master switch, IsMusicOff and MusicVolume control the music,
        // and GUI.enabled greys out the music controls while Mute is 1.
        if (ShowOptions == 13)
        {
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
            GUI.Box(new Rect(_ScreenWidth * 0.34f, _ScreenHeight * 0.15f, _ScreenWidth * 0.32f, _ScreenHeight * 0.72f), NothingString);
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.035f);
            GUI.Label(new Rect(_ScreenWidth * 0.25f, _ScreenHeight * 0.18f, _ScreenWidth * 0.5f, _ScreenHeight * 0.41f), "Sound Options");
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
            GUI.Label(new Rect(_ScreenWidth * 0.25f, _ScreenHeight * 0.33f, _ScreenWidth * 0.5f, _ScreenHeight * 0.41f), "Sound");
            GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.53f, Screen.width * 0.3f, Screen.height * 0.1f), "Music On/Off");
            GUI.Label(new Rect(Screen.width * 0.35f, Screen.height * 0.73f, Screen.width * 0.3f, Screen.height * 0.1f), "Music Volume");
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
            if (Mute == 0)
                ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
            else
                ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            // Turning sound on sets this object's AudioSource volume to 0.9, then enables the
            // AudioSource on menuMusicScript's transform and restarts it with Play. Turning sound
            // off sets the volume to 0 and only disables that source.
            if (GUI.Button(new Rect(_ScreenWidth * 0.36f, _ScreenHeight * 0.4f, _ScreenWidth * 0.135f, _ScreenHeight * 0.08f), "On"))
            {
                Mute = 0;
                GetComponent<AudioSource>().volume = 0.9f;
                (((AudioSource)menuMusicScript.transform.GetComponent(typeof(AudioSource)))).enabled = true;
                ((AudioSource)menuMusicScript.transform.GetComponent(typeof(AudioSource))).Play();
                PlayerPrefs.SetInt("Mute", 0);
            }
            if (Mute == 1)
                ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
            else
                ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            // Unlike the graphics buttons, the On and Off buttons here are not guarded by the
            // current value. Pressing On again calls Play again.
            if (GUI.Button(new Rect(_ScreenWidth * 0.505f, _ScreenHeight * 0.4f, _ScreenWidth * 0.135f, _ScreenHeight * 0.08f), "Off"))
            {
                Mute = 1;
                GetComponent<AudioSource>().volume = 0;
                (((AudioSource)menuMusicScript.transform.GetComponent(typeof(AudioSource)))).enabled = false;
                PlayerPrefs.SetInt("Mute", 1);
            }
            ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.03f);
            // Changes the shared MyGUISkin5 asset itself, on every pass. The slider thumb is sized
            // from screen height: at 1080 pixels high it is 21.6 wide and 43.2 tall. Every other
            // user of this skin sees the same sizes.
            GUIScript.Singleton.MyGUISkin5.horizontalSliderThumb.fixedWidth = Screen.height * 0.02f;
            GUIScript.Singleton.MyGUISkin5.horizontalSliderThumb.fixedHeight = Screen.height * 0.04f;
            GUIScript.Singleton.MyGUISkin5.horizontalSlider.fixedHeight = Screen.height * 0.04f;
            // The volume slider is read-only while music is off or everything is muted.
            // GUI.enabled is set back to true straight after it, so later controls are not
            // affected.
            if (IsMusicOff || Mute == 1)
                GUI.enabled = false;
            MusicVolume = GUI.HorizontalSlider(new Rect(Screen.width * 0.38f, Screen.height * 0.8f, Screen.width * 0.24f, Screen.height * 0.1f), MusicVolume, 0, 1);
            GUI.enabled = true;
            // Compares against WasMusicVolume so that PlayerPrefs is written only when the slider
            // actually moves, not on every GUI pass. This method only stores MusicVolume and does
            // not apply it to an AudioSource.
            if (MusicVolume != WasMusicVolume)
            {
                WasMusicVolume = MusicVolume;
                PlayerPrefs.SetFloat("MusicVolume", MusicVolume);
            }
            // The music On and Off buttons are disabled while muted. Each one is guarded by the
            // current IsMusicOff value, so pressing the active choice changes nothing.
            if (Mute == 1)
                GUI.enabled = false;
            if (!IsMusicOff)
                ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
            else
                ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            if (GUI.Button(new Rect(Screen.width * 0.36f, Screen.height * 0.6f, Screen.width * 0.135f, Screen.height * 0.08f), "On") && IsMusicOff)
            {
                IsMusicOff = false;
                PlayerPrefs.SetInt("IsMusicOff", 0);
            }
            GUI.enabled = true;
            if (Mute == 1)
                GUI.enabled = false;
            if (IsMusicOff)
                ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.025f);
            else
                ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.025f);
            if (GUI.Button(new Rect(Screen.width * 0.505f, Screen.height * 0.6f, Screen.width * 0.135f, Screen.height * 0.08f), "Off") && !IsMusicOff)
            {
                IsMusicOff = true;
                PlayerPrefs.SetInt("IsMusicOff", 1);
            }
            GUI.enabled = true;
            if (GUI.Button(new Rect(_ScreenWidth * 0.66f - _ScreenHeight * 0.045f, _ScreenHeight * 0.12f, _ScreenHeight * 0.09f, _ScreenHeight * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
                ShowOptions = 1;
        }
    }

    /// <summary>
    /// Draws the camera-options side panel. Each slider writes straight to a camera component on
    /// every pass, so the preview updates while the slider is dragged. The third-person values go
    /// to SmoothFollow and followobj, and the first-person values go to FirstPersonCamera. The
    /// close button and Accept do the same thing. Default calls SetCamDefault and then
    /// StartCamOptions again. Switching between 1st and 3rd person also calls StartCamOptions.
    /// Nothing here writes to PlayerPrefs.
    /// </summary>
    public virtual void GUIThirdPersonOptions()
    {
        ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
        GUI.Box(new Rect(_ScreenWidth * 0.05f, _ScreenHeight * 0.075f, _ScreenWidth * 0.25f, _ScreenHeight * 0.895f), NothingString);
        // The close icon sits at 0.27 width, overlapping the top-right corner of the box, which
        // spans 0.05 to 0.30 width.
        if (GUI.Button(new Rect(_ScreenWidth * 0.27f, _ScreenHeight * 0.045f, _ScreenHeight * 0.09f, _ScreenHeight * 0.09f), GUIScript.Singleton.BlackClose, GUIStyle.none))
        {
            ShowOptions = 1;
            StopCamOptions(true);
        }
        ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.024f);
        if (GUI.Button(new Rect(_ScreenWidth * 0.075f, _ScreenHeight * 0.77f, _ScreenWidth * 0.2f, _ScreenHeight * 0.08f), "Default"))
        {
            // StartCamOptions runs again after SetCamDefault so the preview picks up the reset
            // values.
            SetCamDefault();
            StartCamOptions();
        }
        if (GUI.Button(new Rect(_ScreenWidth * 0.075f, _ScreenHeight * 0.86f, _ScreenWidth * 0.2f, _ScreenHeight * 0.08f), "Accept"))
        {
            ShowOptions = 1;
            StopCamOptions(true);
        }
        if (FirstPersonCameraEnabled == 0)
            ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.023f);
        else
            ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.023f);
        // Only the field changes here. The sliders shown below follow FirstPersonCameraEnabled
        // from the same pass onward.
        if (GUI.Button(new Rect(_ScreenWidth * 0.06f, _ScreenHeight * 0.17f, _ScreenWidth * 0.115f, _ScreenHeight * 0.08f), "3rd Person"))
        {
            FirstPersonCameraEnabled = 0;
            StartCamOptions();
        }
        if (FirstPersonCameraEnabled == 1)
            ChangeSkin(GUIScript.Singleton.MyGUISkin2, 0.023f);
        else
            ChangeSkin(GUIScript.Singleton.MyGUISkin3, 0.023f);
        if (GUI.Button(new Rect(_ScreenWidth * 0.175f, _ScreenHeight * 0.17f, _ScreenWidth * 0.115f, _ScreenHeight * 0.08f), "1st Person"))
        {
            FirstPersonCameraEnabled = 1;
            StartCamOptions();
        }
        ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.025f);
        GUI.Label(new Rect(_ScreenWidth * 0.05f, _ScreenHeight * 0.09f, _ScreenWidth * 0.25f, _ScreenHeight * 0.08f), "Camera Options");
        ChangeSkin(GUIScript.Singleton.MyGUISkin5, 0.022f);
        if (FirstPersonCameraEnabled == 0)
        {
            GUI.Label(new Rect(_ScreenWidth * 0.05f, _ScreenHeight * 0.27f, _ScreenWidth * 0.25f, _ScreenHeight * 0.08f), "Camera Offset");
            GUI.Label(new Rect(_ScreenWidth * 0.05f, _ScreenHeight * 0.41f, _ScreenWidth * 0.25f, _ScreenHeight * 0.08f), "Camera Distance");
            GUI.Label(new Rect(_ScreenWidth * 0.05f, _ScreenHeight * 0.55f, _ScreenWidth * 0.25f, _ScreenHeight * 0.08f), "Camera Damping");
            CamTargetX = GUI.HorizontalSlider(new Rect(_ScreenWidth * 0.075f, _ScreenHeight * 0.33f, _ScreenWidth * 0.2f, _ScreenHeight * 0.08f), CamTargetX, -1, 1);
            // Dead zone around the centre. A value strictly between -0.1 and 0.1 snaps to 0, so
            // 0.05 becomes 0 while 0.1 and -0.1 stay as they are. This makes it easy to centre the
            // camera again.
            if (!(CamTargetX >= 0.1f) && !(CamTargetX <= -0.1f))
                CamTargetX = 0;
            CamDistance = GUI.HorizontalSlider(new Rect(_ScreenWidth * 0.075f, _ScreenHeight * 0.47f, _ScreenWidth * 0.2f, _ScreenHeight * 0.08f), CamDistance, 1.5f, 5);
            // Height is derived from distance rather than set by its own slider. Distance 1.5
            // gives height 0, 3 gives 0.75 and 5 gives 1.75.
            CamHeight = (CamDistance - 1.5f) * 0.5f;
            CamDamping = GUI.HorizontalSlider(new Rect(_ScreenWidth * 0.075f, _ScreenHeight * 0.61f, _ScreenWidth * 0.2f, _ScreenHeight * 0.08f), CamDamping, 3, 15);
            // The follow target sits 0.853 units above the model's origin and is shifted along the
            // model's right axis by CamTargetX. A negative value moves it to the model's left.
            Vector3 pos = Model.position;
            pos.y += 0.853f;
            pos += Model.right * CamTargetX;
            followobj.position = pos;
            ((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).distance = CamDistance;
            ((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).height = CamHeight;
            ((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).heightDamping = CamDamping;
            ((SmoothFollow)transform.GetComponent(typeof(SmoothFollow))).rotationDamping = CamDamping;
        }
        else
        {
            GUI.Label(new Rect(_ScreenWidth * 0.05f, _ScreenHeight * 0.27f, _ScreenWidth * 0.25f, _ScreenHeight * 0.08f), "Camera Distance");
            GUI.Label(new Rect(_ScreenWidth * 0.05f, _ScreenHeight * 0.41f, _ScreenWidth * 0.25f, _ScreenHeight * 0.08f), "Camera Height");
            GUI.Label(new Rect(_ScreenWidth * 0.05f, _ScreenHeight * 0.55f, _ScreenWidth * 0.25f, _ScreenHeight * 0.08f), "Camera Angle");
            // The left value here is greater than the right value, so dragging right makes the
            // value more negative. The offset runs from -0.18 at the left end to -1.1 at the
            // right; the next two sliders work the same way.
            CamOffsetX = GUI.HorizontalSlider(new Rect(_ScreenWidth * 0.075f, _ScreenHeight * 0.33f, _ScreenWidth * 0.2f, _ScreenHeight * 0.08f), CamOffsetX, -0.18f, -1.1f);
            CamOffsetY = GUI.HorizontalSlider(new Rect(_ScreenWidth * 0.075f, _ScreenHeight * 0.47f, _ScreenWidth * 0.2f, _ScreenHeight * 0.08f), CamOffsetY, 0, -0.65f);
            CamAngle = GUI.HorizontalSlider(new Rect(_ScreenWidth * 0.075f, _ScreenHeight * 0.61f, _ScreenWidth * 0.2f, _ScreenHeight * 0.08f), CamAngle, -0.5f, -2);
            NeverLookBack = GUI.Toggle(new Rect(_ScreenWidth * 0.275f - _ScreenHeight * 0.05f, _ScreenHeight * 0.69f, _ScreenHeight * 0.05f, _ScreenHeight * 0.05f), NeverLookBack, string.Empty);
            // GUI.skin.label is shared, so its alignment is saved, changed to UpperLeft for this
            // one label, and then restored. Without the restore, every later label would stay
            // left-aligned.
            TextAnchor txtAnchor = (GUI.skin.label.alignment);
            GUI.skin.label.alignment = (TextAnchor.UpperLeft);
            GUI.Label(new Rect(_ScreenWidth * 0.075f, _ScreenHeight * 0.69f, _ScreenWidth * 0.2f, _ScreenHeight * 0.08f), "Never look back");
            GUI.skin.label.alignment = txtAnchor;
            ((FirstPersonCamera)transform.GetComponent(typeof(FirstPersonCamera))).PositionOffsetX = CamOffsetX;
            ((FirstPersonCamera)transform.GetComponent(typeof(FirstPersonCamera))).PositionOffsetY = CamOffsetY;
            ((FirstPersonCamera)transform.GetComponent(typeof(FirstPersonCamera))).OffsetY = CamAngle;
        }
        ChangeSkin(GUIScript.Singleton.MyGUISkin, 0.025f);
    }

    /// <summary>
    /// For each challenge type, sets ChallengeVals to the index of the first threshold in Numbers
    /// that the current character's saved progress has not reached. If progress reaches the last
    /// threshold, it sets Numbers.Length instead. With ascending thresholds, this is the count of
    /// thresholds reached. The loop covers ChallengeVals.Length types, so both
    /// AllDifferentChallenges and the saved Challenges array need at least that many entries. A
    /// type with an empty Numbers array leaves its ChallengeVals entry unchanged.
    /// </summary>
    public virtual void LoadChallenges()
    {
        for (int ChallengeTypeIndex = 0; ChallengeTypeIndex < ChallengeVals.Length; ChallengeTypeIndex++)
        {
            for (int NumbersIndex = 0; NumbersIndex < ChallengesScript.Singleton.AllDifferentChallenges[ChallengeTypeIndex].Numbers.Length; NumbersIndex++)
            {
                // Example with Numbers {10, 50, 100} and progress 60. Index 0 is reached, but 60
                // is below the last threshold, so the loop goes on. Index 1 is also reached. Index
                // 2 (100) is not reached, so the result is 2.
                if (!(SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Challenges[ChallengeTypeIndex] >= ChallengesScript.Singleton.AllDifferentChallenges[ChallengeTypeIndex].Numbers[NumbersIndex]))
                {
                    ChallengeVals[ChallengeTypeIndex] = NumbersIndex;
                    break;
                }
                else
                {
                    // A shortcut: once progress meets the final threshold, the loop stops at the
                    // first reached index. With Numbers {10, 50, 100} and progress 150, it stops
                    // at index 0 with the result 3.
                    if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Challenges[ChallengeTypeIndex] >= ChallengesScript.Singleton.AllDifferentChallenges[ChallengeTypeIndex].Numbers[ChallengesScript.Singleton.AllDifferentChallenges[ChallengeTypeIndex].Numbers.Length - 1])
                    {
                        ChallengeVals[ChallengeTypeIndex] = ChallengesScript.Singleton.AllDifferentChallenges[ChallengeTypeIndex].Numbers.Length;
                        break;
                    }
                }
            }
        }
    }

}
