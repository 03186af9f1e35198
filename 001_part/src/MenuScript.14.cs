using UnityEngine;
using System.Collections;

public partial class MenuScript : MonoBehaviour
{
    IEnumerator Start()
    {
        // -1 is Unity's SleepTimeout.NeverSleep, keeping the screen on while the menu is open.
        Screen.sleepTimeout = -1;
        menuMusicScript = ( (MenuMusicScript)GameObject.Find("MenuMusic").GetComponent( typeof(MenuMusicScript) ) );
        CurrentCharSave = PlayerPrefs.GetInt("CurrentCharSave", 0);
        AmountOfSavedChars = SaveScript.Singleton.AmountOfSaves();
        LastLoadedVersionCheck( VerCode);
        FirstPersonCameraEnabled = PlayerPrefs.GetInt("FirstPersonCameraEnabled");
        CamStartPos = transform.position;
        CamStartRot = transform.eulerAngles;
        MakeSurCamSet();
        ShownMap = PlayerPrefs.GetInt("LastPlayedMap");
        CurrentGameMode = PlayerPrefs.GetInt("LastPlayedMode");
        ToChangeTrickPage = PlayerPrefs.GetInt("ToChangeTrickPage", 0);
        Mute = PlayerPrefs.GetInt("Mute");
        if (Mute == 1) GetComponent<AudioSource>().volume = 0;
        else GetComponent<AudioSource>().volume = 0.9f;
        if (Mute == 1)	( (AudioSource)menuMusicScript.transform.GetComponent( typeof(AudioSource) ) ).enabled = false;
        Quality = PlayerPrefs.GetInt("Quality");
        // Stored Quality runs inversely to Unity's level: 0 maps to level 3, 1 to 2, 2 and 3 to 0,
        // and 3 also drops the main camera to vertex-lit rendering. Any other value leaves the
        // current level.
        if (Quality == 3)
        {
            QualitySettings.SetQualityLevel(0);
            Camera.main.renderingPath = RenderingPath.VertexLit;
        }
        else if (Quality == 2)  QualitySettings.SetQualityLevel(0);
        else if (Quality == 1)  QualitySettings.SetQualityLevel(2);
        else if (Quality == 0)  QualitySettings.SetQualityLevel(3);
        BatterySaver = PlayerPrefs.GetInt("BatterySaver", 0);
        // A stored 0 means no choice was ever saved, so it is seeded once from the platform's
        // current frame rate and written back; afterwards only 1 (30 fps) or 2 (60 fps) is read.
        if (BatterySaver == 0)
        {
            int sfrr = Application.targetFrameRate;
            if (sfrr == 30) BatterySaver = 1;
            else BatterySaver = 2;
            PlayerPrefs.SetInt("BatterySaver", BatterySaver);
        }
        if (BatterySaver == 1) Application.targetFrameRate = 30;
        else Application.targetFrameRate = 60;
        ToFlyOut = PlayerPrefs.GetInt("ToFlyOut");
        if (PlayerPrefs.GetInt("IsMusicOff") == 1) IsMusicOff = true;
        else IsMusicOff = false;
        MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.5f);
        WasMusicVolume = MusicVolume;
        Model = (((CustomizationScript)transform.GetComponent(typeof(CustomizationScript))).AllAppearanceGender[0] .Face[0].Obj) .root;
        ControlWith = PlayerPrefs.GetInt("ControlWith");
        LoadGUI();
        float width = Screen.width;
        float height = Screen.height;
        // Aspect is width over height in floats; for example 2340x1080 gives about 2.17, which
        // takes the wide branch, while 1024x768 gives about 1.33, which takes the tall branch.
        float ratio = width / height;
        Debug.Log("ratio = " + ratio);
        // In the wide branch the model, the "Positions" root and "MenuPosition" all move left
        // along the camera's right axis; the two branches cannot both run.
        if (ratio > 2f)
        {
            Debug.Log("Very wide");
            Model.position = Model.position + transform.right * (-0.4f);
            GameObject.Find("Positions").transform.position = GameObject.Find("Positions").transform.position + transform.right * (-0.15f);
            GameObject.Find("Positions/MenuPosition").transform.position = GameObject.Find("Positions/MenuPosition").transform.position + transform.right * (-0.25f);
        }
        if (ratio < 1.4f)
        {
            Debug.Log("very tall");
            Model.position = Model.position + transform.right * 0.45f;
            GameObject.Find("Positions").transform.position = GameObject.Find("Positions").transform.position + transform.right * 0.1f;
            GameObject.Find("Positions/MenuPosition").transform.position = GameObject.Find("Positions/MenuPosition").transform.position + transform.right * 0.4f;
            // BikePosition is shifted only here, on top of the 0.1 move it inherits if it is a
            // child of "Positions".
            GameObject.Find("Positions/BikePosition").transform.position = GameObject.Find("Positions/BikePosition").transform.position + transform.right * 0.2f;
        }
        GameObject.Find("IAP").SendMessage("GetPrices");
        yield return null;
    }

    IEnumerator AutoSaveSetting()
    {
        // Waits one frame before saving.
        yield return null;
        SaveScript.Singleton.SaveFromTempData(true);
    }
}
