/*
 * Runs the main menu scene. Start restores the settings and the active rider from PlayerPrefs and
 * SaveScript.Singleton, runs the save-version migrations, shifts the model and menu positions to
 * suit the screen shape, and sends GetPrices to the IAP object. The in-game button layout is kept
 * in three 17-slot arrays and two visibility tables that share the same indices. LoadGUI,
 * LoadDefaultGUI and SaveGUI move that layout between these arrays and an "x,y-x,y" string stored
 * under the GUIPositions key. The purchase and rewarded-ad result methods change the shared save
 * data, then set ShowBuy or ShowReward to a code and ErrorMessage to its text. Saves go through
 * SaveFromTempData, either directly or one frame later through SaveTempData.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public partial class MenuScript : MonoBehaviour
{

    public GameObject MenuToMapPfb;
    private Transform Model;
    public Texture2D[] MapTextures = new Texture2D[2];
    private int ShownMap;
    private Vector2 LastMousePos;

    private bool ShowLoad;
    private int ControlWith;
    private int Mute;

    private float CamTargetX;
    private float CamDistance;
    private float CamHeight;
    private float CamDamping;
    private float CamOffsetX;
    private float CamOffsetY;
    private float CamAngle;
    private Vector3 CamStartPos;
    private Vector3 CamStartRot;
    private Transform followobj;

    private bool NeverLookBack;

    public Transform CircleTrans;
    public Transform BackgroundTrans;
    public string[] GameModeTitles = new string[3];
    private int CurrentGameMode;
    public Texture2D[] PlayGUITextures = new Texture2D[10];
    /// <summary>
    /// Position of each of the 17 button slots. LoadGUI fills it from PlayerPrefs, and
    /// LoadDefaultGUI replaces it with PlayGUIStandardPos.
    /// </summary>
    private Vector2[] PlayGUIPositions = new Vector2[17];
    /// <summary>
    /// Size of each slot, using the same indices as PlayGUIPositions. LoadGUISizes replaces the
    /// whole array.
    /// </summary>
    private Vector2[] PlayGUISizes = new Vector2[17];
    private Vector2[] PlayGUIStandardPos = new Vector2[17];
    private int DragTexture;
    private Vector2 DragOffset;
    private bool GUIGrounded = true;

    /// <summary>
    /// Whether each of the 17 slots is shown while grounded. LoadGUI overwrites entries 4 to 7 and
    /// 10 according to ControlWith, so these initial values only last for ControlWith values other
    /// than 0, 1 and 2.
    /// </summary>
    private bool[] ShownWhileGrounded = new bool[]
                {
                    true,  //0
                    false,  //1
                    false,  //2
                    false,  //3
                    true,  //4
                    true,  //5
                    false,  //6
                    false,  //7
                    false, //8
                    true, //9
                    true, //10
                    false,  //11
                    true,  //12
                    true,  //13
                    true,  //14
                    true,  //15
                    false  //16
                };

    /// <summary>
    /// Whether each slot is shown in the air. LoadGUI overwrites entries 2 to 7 and 10, and it sets
    /// entry 1 to true when ToChangeTrickPage is 1.
    /// </summary>
    private bool[] ShownWhileInAir = new bool[]
                {
                    true,  //0
                    false,  //1
                    true,  //2
                    true,  //3
                    false,  //4
                    false,  //5
                    false,  //6
                    false,  //7
                    false,  //8
                    true,  //9
                    true,  //10
                    false,  //11
                    true,  //12
                    true,  //13
                    true,  //14
                    true,  //15
                    false  //16
                };

    private bool ShowCustomizeGUI;
    private float ShowMoveLabelTime;
    private int ToFlyOut;
    private int Quality;
    private int IsCamFirstPerson;

    private bool ShowExit;
    private bool ShowChallenges;
    private int ShowOptions;
    private int UpgradeMenu;
    private bool InUpgradeMenu;
    private int ShowBuy;

    private int UpgradeLine;
    private int HowToPage;
    private int CurrentClothesPlace;
    private int CurrentClothesKind;
    private int CurrentShownItem;
    private int CurrentShownColor;
    /// <summary>
    /// Kept above zero by its initializer, so code that divides by or loops over the colour count
    /// starts from one.
    /// </summary>
    private int CurrentColorAmounts = 1;
    private string CurrentColorString = string.Empty;
    private int CurrentLogo;
    public int Gender;
    public Transform MenuPosition;
    public Transform CustCharacterPosition;
    public Transform CustFacePosition;
    public Transform HairPosition;

    public Transform ShirtPosition;
    public Transform PantsPosition;
    public Transform ShoesPosition;
    public Transform WatchPosition;

    public Transform CustBikePosition;

    public bool[] IsThisBought = new bool[30];
    private string AboutToBuy = string.Empty;
    private int AboutToBuyPrice;
    private string OwnedInCategory;
    private int OwnedInCategoryAmount;
    private int OwnThisItem;
    private int OwnedShownNumber;
    private int[] CurrentSkills = new int[5];
    private int[] CurrentSkillPrices = new int[5];
    private int[] ChallengeVals = new int[10];

    public bool HideGUI;
    private float LastChangeTime;
    private bool ShowGUIWait;
    public Texture2D[] OtherGameTextures = new Texture2D[2];
    public string[] OtherGameNames = new string[2];
    public string[] OtherGameColors = new string[2];
    public string[] OtherGameLinkAnd = new string[2];
    public string[] OtherGameLinkIOS = new string[2];
    private int ShowExitKind;
    public Texture2D FiveStars;
    public GameObject BlackOverlay;
    private bool ShowIAP;
    /// <summary>
    /// -1 is the value RewardAdFailed and RewardAdSkipped reset to, and RewardAdSuccess sets it to
    /// 1 after paying coins.
    /// </summary>
    private int ShowReward = -1;
    private int RewardInfoInt;
    private int RewardInfoInt2;
    private bool FreeClothingReward;
    private Texture2D[] HowToPages = new Texture2D[4];

    /// <summary>
    /// Written into TempData.SaveVersion once migrations run. LastLoadedVersionCheck compares the
    /// stored version against thresholds up to this value.
    /// </summary>
    private float VerCode = 1.16f;
    private float _ScreenWidth;
    private float _ScreenHeight;
    /// <summary>
    /// LoadGUI compares the saved layout string against this field to decide whether to build the
    /// default layout.
    /// </summary>
    private string NothingString = string.Empty;

    private MenuMusicScript menuMusicScript;

    [HideInInspector]
    public string[] IAPPrices = new string[5];

    private int ShowPlayTutorial;
    private bool IsMusicOff;
    private float MusicVolume = 0.5f;
    private float WasMusicVolume = 0.5f;
    private int ToChangeTrickPage;

    private int BatterySaver;

    //For multiple saves
    private int CurrentCharSave;
    private bool ShowMultipleSaves;
    private int AmountOfSavedChars = 1;

    private int FirstPersonCameraEnabled;

    public GameObject Hands;

    public Texture2D DeleteIcon;
    private bool ShowDeleteYesNo;
    private int CharToDelete;
    private string ErrorMessage = string.Empty;
    private int NeededIAPToBuy;
    private int RewardedAdKind;
    public Texture2D StreetLinesAd;
    public string StreetLinesLinkIOS;
    public string StreetLinesLinkAndroid;

    public IEnumerator Start()
    {
        // Keeps the device from dimming or sleeping while the menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        menuMusicScript = (MenuMusicScript)GameObject.Find("MenuMusic").GetComponent(typeof(MenuMusicScript));

        CurrentCharSave = PlayerPrefs.GetInt("CurrentCharSave", 0);
        AmountOfSavedChars = SaveScript.Singleton.AmountOfSaves();
        // A slot without a name is a new rider: it is reset, given the first "Rider N" that no other slot holds, and saved.
        if (string.IsNullOrEmpty(SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Name))
        {
            // EmptyCharacter resets the slot before it is named, so the name set below is not
            // wiped by the reset.
            EmptyCharacter(CurrentCharSave);
            // For example, if other slots hold "Rider 1" and "Rider 3", the loop stops at 2 and
            // this slot becomes "Rider 2".
            int riderNumber = 1;
            while (Array.Exists(SaveScript.Singleton.TempData.AllSavedCharacters, c => c.Name == "Rider " + riderNumber))
                riderNumber++;
            SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Name = "Rider " + riderNumber;
            SaveScript.Singleton.SaveFromTempData(true);
            AmountOfSavedChars = SaveScript.Singleton.AmountOfSaves();
        }


        // Runs before the settings below are read, so any PlayerPrefs values a migration writes
        // (Quality, GUIPositions, high scores) are already in place when Start reads them.
        LastLoadedVersionCheck(VerCode);

        FirstPersonCameraEnabled = PlayerPrefs.GetInt("FirstPersonCameraEnabled");

        //Camera standart positions
        CamStartPos = transform.position;
        // Kept as the camera's resting pose before MakeSurCamSet or any later camera movement
        // changes the transform.
        CamStartRot = transform.eulerAngles;

        MakeSurCamSet();

        ShownMap = PlayerPrefs.GetInt("LastPlayedMap");
        CurrentGameMode = PlayerPrefs.GetInt("LastPlayedMode");

        ToChangeTrickPage = PlayerPrefs.GetInt("ToChangeTrickPage", 0);

        Mute = PlayerPrefs.GetInt("Mute");

        // Mute is 1 for muted. Any other value, including the default 0 for a missing key, plays
        // this object's audio at 0.9.
        if (Mute == 1)
            GetComponent<AudioSource>().volume = 0;
        else
            GetComponent<AudioSource>().volume = 0.9f;

        // Muting also disables the music object's AudioSource entirely rather than only lowering
        // its volume.
        if (Mute == 1)
            ((AudioSource)menuMusicScript.transform.GetComponent(typeof(AudioSource))).enabled = false;


        Quality = PlayerPrefs.GetInt("Quality");

        // Higher stored Quality values mean lower Unity quality levels: 3 gives level 0 plus
        // vertex-lit rendering, 2 gives level 0, 1 gives level 2 and 0 gives level 3. Any other
        // value leaves the project's quality level unchanged.
        if (Quality == 3)
        {
            QualitySettings.SetQualityLevel(0);
            Camera.main.renderingPath = RenderingPath.VertexLit;
        }
        else if (Quality == 2)
            QualitySettings.SetQualityLevel(0);
        else if (Quality == 1)
            QualitySettings.SetQualityLevel(2);
        else if (Quality == 0)
            QualitySettings.SetQualityLevel(3);

        BatterySaver = PlayerPrefs.GetInt("BatterySaver", 0);

        // 0 means no choice has been stored yet. The current frame rate decides it: a target of 30
        // becomes 1, and anything else becomes 2. That value is written back so the check does not
        // repeat.
        if (BatterySaver == 0)
        {
            if (Application.targetFrameRate == 30)
                BatterySaver = 1;
            else
                BatterySaver = 2;

            PlayerPrefs.SetInt("BatterySaver", BatterySaver);
        }

        // 1 caps rendering at 30 fps. Every other value, including 2, sets 60 fps.
        if (BatterySaver == 1)
            Application.targetFrameRate = 30;
        else
            Application.targetFrameRate = 60;

        ToFlyOut = PlayerPrefs.GetInt("ToFlyOut");

        if (PlayerPrefs.GetInt("IsMusicOff") == 1)
            IsMusicOff = true;
        else
            IsMusicOff = false;

        MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.5f);
        WasMusicVolume = MusicVolume;

        // The model root is found through the first face object of the first gender in
        // CustomizationScript. It must be set before the screen-ratio shifts below move it.
        Model = ((CustomizationScript)transform.GetComponent(typeof(CustomizationScript))).AllAppearanceGender[0].Face[0].Obj.root;

        // ControlWith must be read before LoadGUI, because it decides which slots are visible and,
        // when no layout is saved, where the default buttons go.
        ControlWith = PlayerPrefs.GetInt("ControlWith");

        // LoadGUI can call LoadDefaultGUI, which uses _ScreenWidth and _ScreenHeight, so these
        // fields are set first.
        SetScreenWidthAndHeight();
        LoadGUI();

        float w = Screen.width;
        float h = Screen.height;

        float ratio = w / h;

        Debug.Log("ratio = " + ratio);

        // Screens wider than 2:1, such as 2340x1080 (ratio 2.17), move the model and menu
        // positions to the left along the camera's right axis. Screens narrower than 1.4, such as
        // 1024x768 (ratio 1.33), move them right. Ratios in between change nothing.
        if (ratio > 2f)
        {
            Debug.Log("Very wide");
            Model.position = Model.position + transform.right * -0.4f;
            GameObject.Find("Positions").transform.position = GameObject.Find("Positions").transform.position + transform.right * -0.15f;
            GameObject.Find("Positions/MenuPosition").transform.position = GameObject.Find("Positions/MenuPosition").transform.position + transform.right * -0.25f;
        }

        if (ratio < 1.4f)
        {
            Debug.Log("very tall");
            Model.position = Model.position + transform.right * 0.45f;
            GameObject.Find("Positions").transform.position = GameObject.Find("Positions").transform.position + transform.right * 0.1f;
            GameObject.Find("Positions/MenuPosition").transform.position = GameObject.Find("Positions/MenuPosition").transform.position + transform.right * 0.4f;
            GameObject.Find("Positions/BikePosition").transform.position = GameObject.Find("Positions/BikePosition").transform.position + transform.right * 0.2f;
        }

        // Asks the object named IAP for prices through SendMessage. The name "IAP" must match an
        // object in the scene.
        GameObject.Find("IAP").SendMessage("GetPrices");

        // Waits one frame before the coroutine ends. All setup above has already run synchronously
        // in the first frame.
        yield return null;
    }

    public void SetIAPPrices(string val)
    {
        string[] lines;

        // Splits on ';'. The string needs at least five entries, and any entries after the fifth
        // are ignored.
        lines = val.Split(";"[0]);

        IAPPrices[0] = lines[0];
        IAPPrices[1] = lines[1];
        IAPPrices[2] = lines[2];
        IAPPrices[3] = lines[3];
        IAPPrices[4] = lines[4];
    }

    //Stuff to unlock when bought stuff

    public void IAPFailed(string reason)
    {
        // 899 is the error code for ShowBuy, and ErrorMessage carries the reason passed in.
        ErrorMessage = reason;
        ShowBuy = 899;
    }

    public void BoughtGold(int val)
    {
        // Adds to the current rider's balance only and saves immediately. ToString("n0") formats,
        // for example, 5000 as "5,000" using the current culture's group separator.
        SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money += val;
        SaveScript.Singleton.SaveFromTempData(true);
        ErrorMessage = "Successfully bought " + val.ToString("n0") + " coins! Enjoy!";
        ShowBuy = 898;
    }

    /// <summary>
    /// Sets all three save slots to -9999, the balance RewardAdSuccess treats as unlimited and
    /// leaves alone. It also marks every map as bought in each slot. Slots 1 and 2 get a 20-entry
    /// map array first if theirs has fewer than two entries.
    /// </summary>
    public void BoughtUnlimited()
    {

        SaveScript.Singleton.TempData.AllSavedCharacters[0].Money = -9999;
        SaveScript.Singleton.TempData.AllSavedCharacters[1].Money = -9999;
        SaveScript.Singleton.TempData.AllSavedCharacters[2].Money = -9999;

        if (SaveScript.Singleton.TempData.AllSavedCharacters[1].BoughtMaps.Length < 2)
            SaveScript.Singleton.TempData.AllSavedCharacters[1].BoughtMaps = new bool[20];
        
        if (SaveScript.Singleton.TempData.AllSavedCharacters[2].BoughtMaps.Length < 2)
            SaveScript.Singleton.TempData.AllSavedCharacters[2].BoughtMaps = new bool[20];

        for (int i = 0; i < SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].BoughtMaps.Length; i++)
        {
            SaveScript.Singleton.TempData.AllSavedCharacters[0].BoughtMaps[i] = true;
            SaveScript.Singleton.TempData.AllSavedCharacters[1].BoughtMaps[i] = true;
            SaveScript.Singleton.TempData.AllSavedCharacters[2].BoughtMaps[i] = true;
        }

        SaveScript.Singleton.SaveFromTempData(true);
        ErrorMessage = "Successfully bought unlimited coins! Enjoy!";
        ShowBuy = 898;
    }

    public void BoughtAlwaysDouble()
    {
        // The flag is stored both in the save data and in PlayerPrefs. RewardAdSuccess reads the
        // save-data copy to double ad rewards.
        SaveScript.Singleton.TempData.AlwaysDoubleBought = true;
        SaveScript.Singleton.SaveFromTempData(true);
        PlayerPrefs.SetInt("AlwaysDoubleBought", 1);
        ErrorMessage = "Successfully bought always double coins! Enjoy!";
        ShowBuy = 898;
    }

    //Ends here unlock stuff

    public void SaveGUI()
    {
        // Starts as null. C# concatenation treats null as empty, so the first pair is written
        // without a leading dash.
        string saveGUIString = null;

        for (int i = 0; i < PlayGUIPositions.Length; i++)
        {
            if (i != 0)
                saveGUIString += "-";

            // The format is "x,y-x,y-..." with one pair per slot, in slot order, with a decimal point
            // whatever the device's language. For example, slot 0 at (0.02, 0.45) is written "0.02,0.45".
            saveGUIString += PlayGUIPositions[i].x.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + PlayGUIPositions[i].y.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        PlayerPrefs.SetString("GUIPositions", saveGUIString);
    }

    public void LoadGUI()
    {
        // Sizes are reset on every load. They are not part of the saved string.
        LoadGUISizes();

        String savedString = PlayerPrefs.GetString("GUIPositions");


        // ControlWith 0 shows slots 4 and 5 on the ground and 2 and 3 in the air, and hides slot
        // 10. ControlWith 1 hides slots 4 to 7 on the ground and shows slot 10. ControlWith 2 also
        // shows slots 6 and 7 both on the ground and in the air.
        if (ControlWith == 0)
        {
            ShownWhileGrounded[4] = true;
            ShownWhileGrounded[5] = true;
            ShownWhileGrounded[6] = false;
            ShownWhileGrounded[7] = false;

            ShownWhileInAir[2] = true;
            ShownWhileInAir[3] = true;
            ShownWhileInAir[4] = false;
            ShownWhileInAir[5] = false;
            ShownWhileInAir[6] = false;
            ShownWhileInAir[7] = false;

            ShownWhileGrounded[10] = false;
            ShownWhileInAir[10] = false;
        }

        if (ControlWith == 1)
        {
            ShownWhileGrounded[4] = false;
            ShownWhileGrounded[5] = false;
            ShownWhileGrounded[6] = false;
            ShownWhileGrounded[7] = false;

            ShownWhileInAir[2] = true;
            ShownWhileInAir[3] = true;
            ShownWhileInAir[4] = false;
            ShownWhileInAir[5] = false;
            ShownWhileInAir[6] = false;
            ShownWhileInAir[7] = false;

            ShownWhileGrounded[10] = true;
            ShownWhileInAir[10] = true;
        }

        if (ControlWith == 2)
        {
            ShownWhileGrounded[4] = true;
            ShownWhileGrounded[5] = true;
            ShownWhileGrounded[6] = true;
            ShownWhileGrounded[7] = true;

            ShownWhileInAir[2] = true;
            ShownWhileInAir[3] = true;
            ShownWhileInAir[4] = false;
            ShownWhileInAir[5] = false;
            ShownWhileInAir[6] = true;
            ShownWhileInAir[7] = true;

            ShownWhileGrounded[10] = false;
            ShownWhileInAir[10] = false;
        }

        if (ToChangeTrickPage == 1)
            ShownWhileInAir[1] = true;

        // With no saved layout, the default is built and written back at once, so later loads take
        // the parse branch.
        if (savedString == NothingString)
        {
            LoadDefaultGUI();
            SaveGUI();
        }
        else
        {
            // Each "x,y" pair is parsed with the invariant culture to match SaveGUI. For example,
            // "0.02,0.45-0.75,0.4" fills slots 0 and 1. Slots beyond the number of saved pairs
            // keep their current positions, because only the parsed count is copied.
            Vector2[] ListLoadInto = new Vector2[17];

            string[] lines;

            lines = savedString.Split("-"[0]);

            for (int aa = 0; aa < lines.Length; aa++)
            {
                string[] splt = lines[aa].Split(","[0]);
                ListLoadInto[aa].x = float.Parse(splt[0], System.Globalization.CultureInfo.InvariantCulture);
                ListLoadInto[aa].y = float.Parse(splt[1], System.Globalization.CultureInfo.InvariantCulture);
            }

            for (int aa = 0; aa < lines.Length; aa++)
            {
                PlayGUIPositions[aa] = ListLoadInto[aa];
            }
        }
    }

    public void LoadDefaultGUI()
    {
        // The y position of slot 10 depends on the screen shape. With _ScreenWidth 1920 and
        // _ScreenHeight 1080, (1080 - 576) / 1080 gives about 0.467.
        float powRatio = (_ScreenHeight - (_ScreenWidth * (0.3f))) / _ScreenHeight; 

        PlayGUIStandardPos = new Vector2[]//Normal Layout
                {
                new Vector2(0.02f, 0.45f), //Joystick                                                   //0
                new Vector2(0.75f, 0.40f), //  ^ lean up                                               //1
                new Vector2(0.75f, 0.30f), //  v lean down                                             //2
                new Vector2(0.75f, 0.50f), //  jump                                                    //3
                new Vector2(0.85f, 0.30f), //  < lean left                                             //4
                new Vector2(0.85f, 0.50f), //  > lean right                                            //5
                new Vector2(0.65f, 0.60f), //  Move/next page                                          //6
                new Vector2(0.85f, 0.60f), //  Jump/tricks page                                        //7
                new Vector2(0.91f, 0.02f), //Menu button                                               //8
                new Vector2(0.32f, 0.72f), //Buttons in air to cancel lean/grind                        //9
                new Vector2(0.7f, powRatio), //powerslap/powerdrift                                     //10
                new Vector2(0.4f, 0.01f), //  string                                                  //11
                new Vector2(0.35f, 0.5f),
                new Vector2(0.35f, 0.58f),
                new Vector2(0.35f, 0.65f),
                new Vector2(0.02f, 0.38f), //arrowhud in air                                           //15
                new Vector2(0.0f, 0.01f) //time                                                        //16
                };

        // ControlWith 1 and 2 move slots 1 to 3, and ControlWith 2 also moves slots 4 and 5, away
        // from the normal layout. Other values keep the normal layout.
        if (ControlWith == 1)//Just Arrows
        {
            PlayGUIStandardPos[1] = new Vector2(0.80f, 0.32f);
            PlayGUIStandardPos[2] = new Vector2(0.74f, 0.28f);
            PlayGUIStandardPos[3] = new Vector2(0.85f, 0.28f);
        }

        if (ControlWith == 2)//No arrows
        {
            PlayGUIStandardPos[1] = new Vector2(0.75f, 0.6f);
            PlayGUIStandardPos[2] = new Vector2(0.75f, 0.43f);
            PlayGUIStandardPos[3] = new Vector2(0.75f, 0.77f);
            PlayGUIStandardPos[4] = new Vector2(0.75f, 0.43f);
            PlayGUIStandardPos[5] = new Vector2(0.75f, 0.77f);
        }

        // A ToChangeTrickPage value of 1 then overrides slots 1 to 3 again for each ControlWith
        // value, so these positions take priority over the ones just set.
        if (ToChangeTrickPage == 1)
        {
            ShownWhileInAir[1] = true;//Show lean up

            if (ControlWith == 0)//Just Joystick
            {
                PlayGUIStandardPos[1] = new Vector2(0.75f, 0.40f); //  ^ lean up
                PlayGUIStandardPos[2] = new Vector2(0.75f, 0.20f); //  v tricks
                PlayGUIStandardPos[3] = new Vector2(0.75f, 0.60f); //  jump/other category
            }

            if (ControlWith == 1)//Just Arrows
            {
                PlayGUIStandardPos[1] = new Vector2(0.80f, 0.28f); //  ^ lean up
                PlayGUIStandardPos[2] = new Vector2(0.70f, 0.28f); //  v Tricks
                PlayGUIStandardPos[3] = new Vector2(0.90f, 0.28f); //  Jump/others
            }

            if (ControlWith == 2)//No arrows
            {
                PlayGUIStandardPos[1] = new Vector2(0.75f, 0.6f); //  tricks
                PlayGUIStandardPos[2] = new Vector2(0.75f, 0.43f);//  other
                PlayGUIStandardPos[3] = new Vector2(0.75f, 0.77f);//  jump
            }
        }

        // This assigns the array reference, so both fields then point to the same array. Later
        // writes to PlayGUIPositions, such as those LoadGUI makes, also change PlayGUIStandardPos
        // until the next call builds a new array.
        PlayGUIPositions = PlayGUIStandardPos;
    }

    public void LoadGUISizes()
    {
        // Same slot order as PlayGUIPositions and the visibility tables, so all of these arrays
        // must keep 17 entries in matching order.
        PlayGUISizes = new Vector2[]
                {
                new Vector2(0.3f,0.3f), //Joystick
                new Vector2(0.1f,0.1f), //  ^ lean up
                new Vector2(0.1f,0.1f), //  v lean down
                new Vector2(0.1f,0.1f), //  jump
                new Vector2(0.1f,0.1f), //  < lean left
                new Vector2(0.1f,0.1f), //  > lean right
                new Vector2(0.1f,0.1f), //  Move/Next page

                new Vector2(0.1f,0.1f), //  Jump/tricks page
                new Vector2(0.07f,0.07f), //Menu button
                new Vector2(0.14f,0.14f), //Buttons in air to cancel lean/grind

                new Vector2(0.3f,0.3f), 

                new Vector2(0.2f, 0.06f), 
                new Vector2(0.25f, 0.06f),
                new Vector2(0.25f, 0.06f),
                new Vector2(0.25f, 0.06f),
                new Vector2(0.2f, 0.06f), 

                new Vector2(0.3f,0.22f) //Time
                };
    }

    public IEnumerator SaveTempData()
    {
        // Waiting one frame means every change made synchronously in the current frame, such as
        // several migration steps in a row, is on TempData before it is written.
        yield return null;
        SaveScript.Singleton.SaveFromTempData(true);
    }

    public void LastLoadedVersionCheck(float curVersion)
    {
        #region Version conversions

        // Migrations are chained by version thresholds. A save at 1.0 or below takes only the
        // device-quality branch. Newer saves run every independent step whose threshold is above
        // their version, in order.
        float loadedVersion = SaveScript.Singleton.TempData.SaveVersion;


        if (loadedVersion <= 1.0f)//Fix system info for iOS 10.3 and Android 
        {
            // Any parse failure lands in the catch, which sets Quality to 1. That includes an
            // Android string with no '-', a non-numeric API level, or an iOS version like "10.3.1"
            // that float.Parse rejects. Operating systems matching neither prefix keep their
            // Quality but still get the new version.
            try
            {
                string sysinfo = SystemInfo.operatingSystem;

                //Android

                if (sysinfo.StartsWith("Android"))
                {
                    //if is android
                    string[] splits = sysinfo.Split("-"[0]);
                    // The number after the first '-' in the OS string, up to the next space, is read as
                    // the Android API level. API 22 or lower gets the lowest quality and API below 24 gets quality
                    // 2.
                    int androidVer = int.Parse(splits[1].Split(" "[0])[0]);

                    if (androidVer <= 22)
                        PlayerPrefs.SetInt("Quality", 3);
                    else if (androidVer < 24)
                        PlayerPrefs.SetInt("Quality", 2);
                }

                //iPhone
                else if (sysinfo.StartsWith("iPhone"))
                {
                    //if iPhone
                    string[] splits = sysinfo.Split(" "[0]);
                    // The third space-separated token is taken as the iOS version. For example,
                    // "7.1" is below 8 and so gives quality 2.
                    string iOSVer = splits[2];
                    float iOSVerFl = float.Parse(iOSVer, System.Globalization.CultureInfo.InvariantCulture);

                    if (iOSVerFl < 8)
                        PlayerPrefs.SetInt("Quality", 2);
                }

                SaveScript.Singleton.TempData.SaveVersion = curVersion;

                StartCoroutine(SaveTempData());
            }
            catch (Exception)//Failed to run (not Android/iOS)
            {
                PlayerPrefs.SetInt("Quality", 1);

                SaveScript.Singleton.TempData.SaveVersion = curVersion;

                StartCoroutine(SaveTempData());
            }
        }
        else
        {

            if (loadedVersion < 1.03f)//Changed left/right when more than 5 buttons (Next/Cancel) to yes
            {
                // The stored ControlWith is read here because this runs in Start before the field
                // is loaded, and LoadDefaultGUI depends on it.
                ControlWith = PlayerPrefs.GetInt("ControlWith", 0);

                LoadDefaultGUI();
                SaveGUI();

                SaveScript.Singleton.TempData.SaveVersion = curVersion;

                StartCoroutine(SaveTempData());
            }

            if (loadedVersion < 1.09f)
            {
                // Older saves are marked as having played the tutorial.
                PlayerPrefs.SetInt("PlayedTutorial", 1);

                ControlWith = PlayerPrefs.GetInt("ControlWith", 0);

                if (ControlWith == 1)
                {
                    LoadGUI();
                    // Moves the two slots to the same positions that LoadDefaultGUI gives
                    // ControlWith 1, then keeps the player's other slots.
                    PlayGUIPositions[2] = new Vector2(0.74f, 0.28f);
                    PlayGUIPositions[3] = new Vector2(0.85f, 0.28f);
                    SaveGUI();
                }
                if (ControlWith == 0)
                {
                    LoadDefaultGUI();

                    // A copy is needed because PlayGUIPositions is the same array as
                    // PlayGUIStandardPos, and LoadGUI below writes the saved values into it in
                    // place.
                    Vector2[] defaultPositions = (Vector2[]) PlayGUIPositions.Clone();//Save to remove jump button if already standard


                    LoadGUI();

                    // Slots 2 and 3 are left out of the comparison. A layout that differs from the
                    // default only in those two slots still counts as untouched and is reset to
                    // the current default.
                    if (PlayGUIPositions[0] == defaultPositions[0] &&
                        PlayGUIPositions[1] == defaultPositions[1] &&
                        PlayGUIPositions[4] == defaultPositions[4] &&
                        PlayGUIPositions[5] == defaultPositions[5] &&
                        PlayGUIPositions[6] == defaultPositions[6] &&
                        PlayGUIPositions[7] == defaultPositions[7] &&
                        PlayGUIPositions[8] == defaultPositions[8] &&
                        PlayGUIPositions[9] == defaultPositions[9] &&
                        PlayGUIPositions[10] == defaultPositions[10] &&
                        PlayGUIPositions[11] == defaultPositions[11] &&
                        PlayGUIPositions[12] == defaultPositions[12] &&
                        PlayGUIPositions[13] == defaultPositions[13] &&
                        PlayGUIPositions[14] == defaultPositions[14] &&
                        PlayGUIPositions[15] == defaultPositions[15] &&
                        PlayGUIPositions[16] == defaultPositions[16])
                    {
                        LoadDefaultGUI();
                        SaveGUI();
                    }
                }

                SaveScript.Singleton.TempData.SaveVersion = curVersion;

                StartCoroutine(SaveTempData());
            }

            if (loadedVersion < 1.11f)//Changed points to times 1.2
            {
                // Scores are divided by 1.2 and truncated: 1200 becomes 1000, and 1000 becomes
                // 833. Only maps 1 to 4 are converted.
                int hiScore = PlayerPrefs.GetInt("HighScoreMap1");
                hiScore = (int)(hiScore / 1.2f);
                PlayerPrefs.SetInt("HighScoreMap1", hiScore);

                hiScore = PlayerPrefs.GetInt("HighScoreMap2");
                hiScore = (int)(hiScore / 1.2f);
                PlayerPrefs.SetInt("HighScoreMap2", hiScore);

                hiScore = PlayerPrefs.GetInt("HighScoreMap3");
                hiScore = (int)(hiScore / 1.2f);
                PlayerPrefs.SetInt("HighScoreMap3", hiScore);

                hiScore = PlayerPrefs.GetInt("HighScoreMap4");
                hiScore = (int)(hiScore / 1.2f);
                PlayerPrefs.SetInt("HighScoreMap4", hiScore);

                SaveScript.Singleton.TempData.SaveVersion = curVersion;

                StartCoroutine(SaveTempData());
            }

            if (loadedVersion < 1.12f)//Make sure infinite doesnt show up bugged
            {
                // Slot 0 at -9999 is taken to mean unlimited coins were bought, so BoughtUnlimited
                // is applied again to all three slots and their maps.
                if (SaveScript.Singleton.TempData.AllSavedCharacters[0].Money == -9999)
                {
                    BoughtUnlimited();
                }

                SaveScript.Singleton.TempData.SaveVersion = curVersion;

                StartCoroutine(SaveTempData());
            }

            if (loadedVersion < 1.16f)//If just older
            {
                // A negative balance in slot 0 is normalized to -9999 and recorded as
                // OwnsInfinite. Otherwise the IAP object is asked through DidBuyInfinite, and in
                // that case SaveVersion is not updated here.
                if (SaveScript.Singleton.TempData.AllSavedCharacters[0].Money < 0)
                {
                    SaveScript.Singleton.TempData.AllSavedCharacters[0].Money = -9999;
                    SaveScript.Singleton.TempData.OwnsInfinite = true;

                    SaveScript.Singleton.TempData.SaveVersion = curVersion;

                    StartCoroutine(SaveTempData());
                }
                else
                {
                    GameObject.Find("IAP").SendMessage("DidBuyInfinite");
                }
            }

           
        }
        #endregion
    }

    public void RespondDidBuyInfinite()
    {
        // Updates slot 0 only. It stamps VerCode so the 1.16 check does not run again on the next
        // start.
        SaveScript.Singleton.TempData.AllSavedCharacters[0].Money = -9999;
        SaveScript.Singleton.TempData.OwnsInfinite = true;

        SaveScript.Singleton.TempData.SaveVersion = VerCode;

        StartCoroutine(SaveTempData());
    }

    public void RespondDidBuyInfiniteNI()
    {
        StartCoroutine(CRRespondDidBuyInfiniteNI());
    }

    public IEnumerator CRRespondDidBuyInfiniteNI()
    {
        // Sends DidBuyInfinite to the IAP object again after a 0.1-second delay.
        yield return new WaitForSeconds(0.1f);
        GameObject.Find("IAP").SendMessage("DidBuyInfinite");
    }

    public void ShowRewardedAd()
    {
        NJAdscript2.Singleton.ShowRewardedAd();
    }

    public void RewardAdFailed()
    {
        // Clears any pending reward and sets ShowBuy to 999. A skipped ad uses 998 instead.
        ShowReward = -1;
        ShowBuy = 999;
    }

    public void RewardAdSkipped()
    {
        ShowReward = -1;
        ShowBuy = 998;
    }

    public void RewardAdSuccess()
    {
        // RewardedAdKind 0 hands off to GiveRandomReward. Every other kind pays coins to the
        // current rider.
        if (RewardedAdKind == 0)
        {
            GiveRandomReward();
        }
        else//Rewarded on iphone
        {
            // A -9999 balance gets no coins and leaves ShowReward unchanged. Otherwise it pays 60,
            // or 120 when AlwaysDoubleBought is set. RewardInfoInt records the same amount, and
            // the save is written one frame later.
            if (SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money != -9999)
            {
                SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money += 60;

                if (SaveScript.Singleton.TempData.AlwaysDoubleBought)
                    SaveScript.Singleton.TempData.AllSavedCharacters[CurrentCharSave].Money += 60;

                StartCoroutine(SaveTempData());
                ShowReward = 1;
                RewardInfoInt = 60;
                if (SaveScript.Singleton.TempData.AlwaysDoubleBought)
                    RewardInfoInt = 120;
            }
        }
    }
}
