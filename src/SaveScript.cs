/*
 * Keeps one shared copy of the player's save data in TempData and moves it between a binary file
 * under Application.persistentDataPath and per-slot PlayerPrefs keys. Awake keeps the first
 * instance alive across scenes and loads at once; any later instance destroys itself. Loading
 * prefers the file and falls back to PlayerPrefs when the file is missing or reading it throws,
 * then rewrites the file from that data. Saving writes the file, and also writes PlayerPrefs when
 * asked to or when the file write fails. Slot counting and save checks read TempData's names and
 * the CharNName keys, so TempData must be filled before they run.
 */
using System;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Runtime.Serialization;
using Boo.Lang.Runtime;

[Serializable()]
public class SaveScript : MonoBehaviour
{
    /// <summary>
    /// Shared state for every method here. A file load replaces the whole object, while a
    /// PlayerPrefs load fills it in place. The PlayerPrefs path therefore needs TempData to exist
    /// already, with at least three AllSavedCharacters entries, each having CurrentAppearance and
    /// CurrentBike objects.
    /// </summary>
    public AllSaved TempData;
    /// <summary>
    /// Holds the one lasting instance. It is set only in Awake and only while it is still null.
    /// </summary>
    [NonSerialized]
    public static SaveScript Singleton;

    public virtual void Awake()
    {
        if (Singleton == null)
        {
            // Keeps this GameObject, and with it TempData, alive when scenes change, so every
            // scene sees the same loaded data.
            DontDestroyOnLoad(gameObject);
            Singleton = this;
            // Only the first instance loads at startup. HasSave and HasSaveForCurrent reload on
            // their own each time they are called.
            LoadToTempData();
        }
        else if (Singleton != this)
        {
            // A copy that arrives with a newly loaded scene removes its whole GameObject, not just
            // this component, so only one holder of TempData exists.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Three outcomes: if the file exists, it replaces TempData; if the file is missing and the
    /// PlayerPrefs flag is 1, TempData is rebuilt from PlayerPrefs and written to the file;
    /// otherwise TempData is left as it was. Any exception on the file path takes the same
    /// PlayerPrefs route.
    /// </summary>
    public virtual void LoadToTempData()
    {
        FileStream fileStream = null;
        try
        {
            // The path is persistentDataPath plus "/PlayerData.dat". SaveFromTempData builds the
            // same string, so the two must stay identical.
            if (File.Exists(RuntimeServices.op_Addition(Application.persistentDataPath, "/PlayerData.dat")))
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                // With the binder set, a stream that names a type outside the save's own classes
                // throws during Deserialize, which sends control to the catch below.
                binaryFormatter.Binder = new SaveBinder();
                fileStream = File.Open(RuntimeServices.op_Addition(Application.persistentDataPath, "/PlayerData.dat"), FileMode.Open);
                // The "as" cast gives null rather than throwing when the root object is another of
                // the allowed types. In that case TempData becomes null with no exception raised.
                TempData = binaryFormatter.Deserialize(fileStream) as AllSaved;
                // Closes the stream only on success; the catch closes it when Deserialize throws
                // part way through.
                fileStream.Close();
            }
            else
            {
                if (PlayerPrefs.GetInt("HaveSaveInPlayerPrefs") == 1)
                {
                    // The arrays must be allocated first, because the PlayerPrefs loader takes its
                    // loop counts from their lengths.
                    InitializeArraySizes();
                    LoadAllFromPlayerPrefs();
                    // If slot 0's Money equals -9999, slots 1 and 2 are given that same value,
                    // whatever they loaded. For example, loaded monies of -9999, 50 and 0 become
                    // -9999, -9999 and -9999.
                    if (TempData.AllSavedCharacters[0].Money == -9999)
                    {
                        TempData.AllSavedCharacters[1].Money = -9999;
                        TempData.AllSavedCharacters[2].Money = -9999;
                    }
                    // Writes the rebuilt data out as the file so the next start reads the file. It
                    // passes false because PlayerPrefs already hold this data.
                    SaveFromTempData(false);
                }
            }
        }
        catch (Exception e)
        {
            // Releases the handle before the fallback below reaches SaveFromTempData, which
            // creates the same file path again.
            if (fileStream != null)
            {
                fileStream.Close();
            }
            // Same rebuild as the missing-file branch. When the flag is not 1, TempData stays as
            // it was before the failed read.
            if (PlayerPrefs.GetInt("HaveSaveInPlayerPrefs") == 1)
            {
                InitializeArraySizes();
                LoadAllFromPlayerPrefs();
                if (TempData.AllSavedCharacters[0].Money == -9999)
                {
                    TempData.AllSavedCharacters[1].Money = -9999;
                    TempData.AllSavedCharacters[2].Money = -9999;
                }
                SaveFromTempData(false);
            }
        }
    }

    /// <summary>
    /// Writes TempData to the save file. It writes PlayerPrefs afterwards only if the argument is
    /// true, or in every case when any step of the file write throws.
    /// </summary>
    public virtual void SaveFromTempData(bool savetoplayerprefstoo)
    {
        FileStream fileStream = null;
        try
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            // File.Create overwrites an existing file, so each save replaces the previous one
            // whole rather than adding to it.
            fileStream = File.Create(RuntimeServices.op_Addition(Application.persistentDataPath, "/PlayerData.dat"));
            binaryFormatter.Serialize(fileStream, TempData);
            fileStream.Close();
            if (savetoplayerprefstoo)
            {
                SaveAllToPlayerPrefs();
            }
        }
        catch (Exception e)
        {
            // The PlayerPrefs copy acts as the backup whenever the file write fails, so that data
            // is not lost.
            SaveAllToPlayerPrefs();
            try
            {
                // fileStream is still null if File.Create itself threw. The inner catch takes
                // whatever Close throws, so nothing leaves this method.
                fileStream.Close();
            }
            catch (Exception e2)
            {

            }
        }
    }

    /// <summary>
    /// Writes slots 0 through n-1, where n is AmountOfSaves, and always at least slot 0. For
    /// example, a count of 2 writes slots 0 and 1, and a count of 0 still writes slot 0. The count
    /// is never above 3.
    /// </summary>
    public virtual void SaveAllToPlayerPrefs()
    {
        var saves = AmountOfSaves();
        if (saves <= 1)
        {
            SaveToPlayerPrefs(0);
        }
        else if (saves == 2)
        {
            SaveToPlayerPrefs(0);
            SaveToPlayerPrefs(1);
        }
        else if (saves == 3)
        {
            SaveToPlayerPrefs(0);
            SaveToPlayerPrefs(1);
            SaveToPlayerPrefs(2);
        }
    }

    /// <summary>
    /// Uses the same count-to-slots mapping as saving. When called from LoadToTempData, TempData's
    /// names may be empty, so the count relies on the CharNName keys in PlayerPrefs.
    /// </summary>
    public virtual void LoadAllFromPlayerPrefs()
    {
        var saves = AmountOfSaves();
        if (saves <= 1)
        {
            LoadToTempFromPlayerPrefs(0);
        }
        else if (saves == 2)
        {
            LoadToTempFromPlayerPrefs(0);
            LoadToTempFromPlayerPrefs(1);
        }
        else if (saves == 3)
        {
            LoadToTempFromPlayerPrefs(0);
            LoadToTempFromPlayerPrefs(1);
            LoadToTempFromPlayerPrefs(2);
        }
    }

    /// <summary>
    /// Reloads first, so when the file reads correctly the answer reflects stored data, and any
    /// in-memory TempData is replaced by it.
    /// </summary>
    public virtual bool HasSave()
    {
        LoadToTempData();
        // Only slot 0's name decides the answer. If it is empty but the PlayerPrefs flag is 1, the
        // method still answers true and logs that case.
        if (TempData.AllSavedCharacters[0].Name == null || TempData.AllSavedCharacters[0].Name == String.Empty || TempData.AllSavedCharacters[0].Name.Length < 1)
        {
            if (PlayerPrefs.GetInt("HaveSaveInPlayerPrefs") == 1)
            {
                Debug.Log("Has save, but not in playerdata");
                return true;
            }
            else
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Counts leading filled slots. A slot counts as filled when either TempData's name or its
    /// CharNName key is non-empty, and counting stops at the first slot that is empty in both. For
    /// example, names "A", empty and "C" give 1. The method does not reload anything.
    /// </summary>
    public virtual int AmountOfSaves()
    {
        if (TempData.AllSavedCharacters[0].Name == null || TempData.AllSavedCharacters[0].Name == String.Empty || TempData.AllSavedCharacters[0].Name.Length < 1)
        {
            if (PlayerPrefs.GetString("Char0Name") == null || PlayerPrefs.GetString("Char0Name") == String.Empty || PlayerPrefs.GetString("Char0Name").Length < 1)
            {
                return 0;
            }
        }
        if (TempData.AllSavedCharacters[1].Name == null || TempData.AllSavedCharacters[1].Name == String.Empty || TempData.AllSavedCharacters[1].Name.Length < 1)
        {
            if (PlayerPrefs.GetString("Char1Name") == null || PlayerPrefs.GetString("Char1Name") == String.Empty || PlayerPrefs.GetString("Char1Name").Length < 1)
            {
                return 1;
            }
        }
        if (TempData.AllSavedCharacters[2].Name == null || TempData.AllSavedCharacters[2].Name == String.Empty || TempData.AllSavedCharacters[2].Name.Length < 1)
        {
            if (PlayerPrefs.GetString("Char2Name") == null || PlayerPrefs.GetString("Char2Name") == String.Empty || PlayerPrefs.GetString("Char2Name").Length < 1)
            {
                return 2;
            }
        }
        return 3;
    }

    /// <summary>
    /// Reloads, then checks only TempData's name at index val, without consulting PlayerPrefs. An
    /// index outside the array throws rather than returning false.
    /// </summary>
    public virtual bool HasSaveForCurrent(int val)
    {
        LoadToTempData();
        if (TempData.AllSavedCharacters[val].Name == null || TempData.AllSavedCharacters[val].Name == String.Empty || TempData.AllSavedCharacters[val].Name.Length < 1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Writes one slot under keys built as "Char" plus the slot index plus a field name, for
    /// example "Char1Money". Array entries also append their element index, for example
    /// "Char1Skill3". The key strings must match LoadToTempFromPlayerPrefs exactly, or the values
    /// will not be found on load.
    /// </summary>
    public virtual void SaveToPlayerPrefs(int CurrentCharacter)
    {
        bool trueBool = true;

        // Sets the flag that LoadToTempData and HasSave check before trusting PlayerPrefs.
        PlayerPrefs.SetInt("HaveSaveInPlayerPrefs", 1);
        // SaveVersion and AlwaysDoubleBought are global keys rather than per-slot keys. Each slot
        // written stores the same TempData values into them again.
        PlayerPrefs.SetFloat("SaveVersion", TempData.SaveVersion);
        var curch = RuntimeServices.op_Addition("Char", CurrentCharacter.ToString());
        PlayerPrefs.SetString(RuntimeServices.op_Addition(curch, "Name"), TempData.AllSavedCharacters[CurrentCharacter].Name);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "Money"), TempData.AllSavedCharacters[CurrentCharacter].Money);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "AccumulatedMoney"), TempData.AllSavedCharacters[CurrentCharacter].AccumulatedMoney);
        // The number of keys written follows each array's current length. For example, 10
        // challenges produce Char0Challenge0 through Char0Challenge9.
        for (int i = 0; i < TempData.AllSavedCharacters[CurrentCharacter].Challenges.Length; i++)
        {
            PlayerPrefs.SetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition(curch, "Challenge"), i.ToString()), TempData.AllSavedCharacters[CurrentCharacter].Challenges[i]);
        }
        for (int i = 0; i < TempData.AllSavedCharacters[CurrentCharacter].Skills.Length; i++)
        {
            PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(curch, "Skill"), i.ToString()), TempData.AllSavedCharacters[CurrentCharacter].Skills[i]);
        }
        // The bool is stored as 1 or 0, and the loader treats only 1 as true.
        if (TempData.AlwaysDoubleBought)
        {
            PlayerPrefs.SetInt("AlwaysDoubleBought", 1);
        }
        else
        {
            PlayerPrefs.SetInt("AlwaysDoubleBought", 0);
        }
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "Gender"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.Gender);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "Face"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.Face);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "SkinColor"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.SkinColor);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "HairCut"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.HairCut);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "HairColor"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.HairColor);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "HatKind"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.HatKind);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "Hat"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.Hat);
        // The color fields are strings and are stored exactly as they are, with no conversion.
        PlayerPrefs.SetString(RuntimeServices.op_Addition(curch, "HatColors"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.HatColors);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "HatLogo"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.HatLogo);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "ShirtKind"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.ShirtKind);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "Shirt"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.Shirt);
        PlayerPrefs.SetString(RuntimeServices.op_Addition(curch, "ShirtColors"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.ShirtColors);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "ShirtLogo"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.ShirtLogo);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "PantsKind"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.PantsKind);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "Pants"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.Pants);
        PlayerPrefs.SetString(RuntimeServices.op_Addition(curch, "PantsColors"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.PantsColors);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "PantsLogo"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.PantsLogo);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "ShoesKind"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.ShoesKind);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "Shoes"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.Shoes);
        PlayerPrefs.SetString(RuntimeServices.op_Addition(curch, "ShoesColors"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.ShoesColors);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "ShoesLogo"), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.ShoesLogo);
        for (int i = 0; i < TempData.AllSavedCharacters[CurrentCharacter].BoughtClothing.Length; i++)
        {
            PlayerPrefs.SetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(curch, "BoughtClothing"), i.ToString()), TempData.AllSavedCharacters[CurrentCharacter].BoughtClothing[i]);
        }
        for (int i = 0; i < TempData.AllSavedCharacters[CurrentCharacter].BoughtAccessories.Length; i++)
        {
            PlayerPrefs.SetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(curch, "BoughtAccessories"), i.ToString()), TempData.AllSavedCharacters[CurrentCharacter].BoughtAccessories[i]);
        }
        // BoughtBikeParts is a single string per slot, so it needs no indexed keys.
        PlayerPrefs.SetString(RuntimeServices.op_Addition(curch, "BoughtBikeParts"), TempData.AllSavedCharacters[CurrentCharacter].BoughtBikeParts);
        for (int i = 0; i < TempData.AllSavedCharacters[CurrentCharacter].BoughtMaps.Length; i++)
        {
            // Each map flag becomes a 1 or a 0 under its own indexed key, for example
            // "Char2BoughtMaps7".
            if (TempData.AllSavedCharacters[CurrentCharacter].BoughtMaps[i] == trueBool)
            {
                PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(curch, "BoughtMaps"), i.ToString()), 1);
            }
            else
            {
                PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(curch, "BoughtMaps"), i.ToString()), 0);
            }
        }
        for (int i = 0; i < TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.AccessoriesEnabled.Length; i++)
        {
            PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(curch, "AccessoriesEnabled"), i.ToString()), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.AccessoriesEnabled[i]);
        }
        for (int i = 0; i < TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.AccessoriesColors.Length; i++)
        {
            PlayerPrefs.SetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(curch, "AccessoriesColors"), i.ToString()), TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.AccessoriesColors[i]);
        }
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "BikeSteer"), TempData.AllSavedCharacters[CurrentCharacter].CurrentBike.BikeSteer);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "BikeSteerColor"), TempData.AllSavedCharacters[CurrentCharacter].CurrentBike.BikeSteerColor);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "BikeFrontTube"), TempData.AllSavedCharacters[CurrentCharacter].CurrentBike.BikeFrontTube);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "BikeFrontTubeColor"), TempData.AllSavedCharacters[CurrentCharacter].CurrentBike.BikeFrontTubeColor);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "BikeMainTube"), TempData.AllSavedCharacters[CurrentCharacter].CurrentBike.BikeMainTube);
        PlayerPrefs.SetInt(RuntimeServices.op_Addition(curch, "BikeMainTubeColor"), TempData.AllSavedCharacters[CurrentCharacter].CurrentBike.BikeMainTubeColor);
        for (int i = 0; i < TempData.AllSavedCharacters[CurrentCharacter].CurrentBike.BikeMainMatsColors.Length; i++)
        {
            PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(curch, "BikeMainMatsColors"), i.ToString()), TempData.AllSavedCharacters[CurrentCharacter].CurrentBike.BikeMainMatsColors[i]);
        }

    }

    /// <summary>
    /// Always allocates arrays for three slots, which replaces any existing arrays and their
    /// contents. The sizes fix how many indexed keys the loader reads. For example, 20 maps means
    /// BoughtMaps0 through BoughtMaps19, and saved keys beyond these sizes are never read.
    /// </summary>
    public virtual void InitializeArraySizes()
    {
        Debug.Log("initializeArraySizes");
        for (int i = 0; i < 3; i++)
        {
            TempData.AllSavedCharacters[i].Challenges = new float[10];
            TempData.AllSavedCharacters[i].Skills = new int[5];
            TempData.AllSavedCharacters[i].BoughtClothing = new string[4];
            TempData.AllSavedCharacters[i].BoughtAccessories = new string[5];
            TempData.AllSavedCharacters[i].BoughtMaps = new bool[20];
            TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesEnabled = new int[5];
            TempData.AllSavedCharacters[i].CurrentAppearance.AccessoriesColors = new string[5];
            TempData.AllSavedCharacters[i].CurrentBike.BikeMainMatsColors = new int[8];
        }
    }

    /// <summary>
    /// Fills one slot from keys built the same way as in SaveToPlayerPrefs. A missing key gives
    /// PlayerPrefs' default value, which is 0, 0f or an empty string, so an unsaved slot loads as
    /// zeros and empty strings.
    /// </summary>
    public virtual void LoadToTempFromPlayerPrefs(int CurrentCharacter)
    {
        TempData.SaveVersion = PlayerPrefs.GetFloat("SaveVersion");
        var curch = RuntimeServices.op_Addition("Char", CurrentCharacter.ToString());
        TempData.AllSavedCharacters[CurrentCharacter].Name = PlayerPrefs.GetString(RuntimeServices.op_Addition(curch, "Name"));
        TempData.AllSavedCharacters[CurrentCharacter].Money = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "Money"));
        TempData.AllSavedCharacters[CurrentCharacter].AccumulatedMoney = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "AccumulatedMoney"));
        // The loop counts come from the arrays that InitializeArraySizes allocated, so that method
        // must run before this one.
        for (int i = 0; i < TempData.AllSavedCharacters[CurrentCharacter].Challenges.Length; i++)
        {
            TempData.AllSavedCharacters[CurrentCharacter].Challenges[i] = PlayerPrefs.GetFloat(RuntimeServices.op_Addition(RuntimeServices.op_Addition(curch, "Challenge"), i.ToString()));
        }
        for (int i = 0; i < TempData.AllSavedCharacters[CurrentCharacter].Skills.Length; i++)
        {
            TempData.AllSavedCharacters[CurrentCharacter].Skills[i] = PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(curch, "Skill"), i.ToString()));
        }
        // Any stored value other than 1, including a missing key, loads as false.
        if (PlayerPrefs.GetInt("AlwaysDoubleBought") == 1)
        {
            TempData.AlwaysDoubleBought = true;
        }
        else
        {
            TempData.AlwaysDoubleBought = false;
        }
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.Gender = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "Gender"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.Face = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "Face"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.SkinColor = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "SkinColor"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.HairCut = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "HairCut"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.HairColor = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "HairColor"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.HatKind = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "HatKind"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.Hat = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "Hat"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.HatColors = PlayerPrefs.GetString(RuntimeServices.op_Addition(curch, "HatColors"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.HatLogo = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "HatLogo"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.ShirtKind = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "ShirtKind"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.Shirt = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "Shirt"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.ShirtColors = PlayerPrefs.GetString(RuntimeServices.op_Addition(curch, "ShirtColors"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.ShirtLogo = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "ShirtLogo"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.PantsKind = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "PantsKind"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.Pants = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "Pants"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.PantsColors = PlayerPrefs.GetString(RuntimeServices.op_Addition(curch, "PantsColors"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.PantsLogo = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "PantsLogo"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.ShoesKind = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "ShoesKind"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.Shoes = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "Shoes"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.ShoesColors = PlayerPrefs.GetString(RuntimeServices.op_Addition(curch, "ShoesColors"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.ShoesLogo = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "ShoesLogo"));
        for (int i = 0; i < TempData.AllSavedCharacters[CurrentCharacter].BoughtClothing.Length; i++)
        {
            TempData.AllSavedCharacters[CurrentCharacter].BoughtClothing[i] = PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(curch, "BoughtClothing"), i.ToString()));
        }
        for (int i = 0; i < TempData.AllSavedCharacters[CurrentCharacter].BoughtAccessories.Length; i++)
        {
            TempData.AllSavedCharacters[CurrentCharacter].BoughtAccessories[i] = PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(curch, "BoughtAccessories"), i.ToString()));
        }
        TempData.AllSavedCharacters[CurrentCharacter].BoughtBikeParts = PlayerPrefs.GetString(RuntimeServices.op_Addition(curch, "BoughtBikeParts"));
        for (int i = 0; i < TempData.AllSavedCharacters[CurrentCharacter].BoughtMaps.Length; i++)
        {
            var boughtmap = PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(curch, "BoughtMaps"), i.ToString()));
            // A map counts as bought only when its stored value is exactly 1.
            if (boughtmap == 1)
            {
                TempData.AllSavedCharacters[CurrentCharacter].BoughtMaps[i] = true;
            }
            else
            {
                TempData.AllSavedCharacters[CurrentCharacter].BoughtMaps[i] = false;
            }
        }
        for (int i = 0; i < TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.AccessoriesEnabled.Length; i++)
        {
            TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.AccessoriesEnabled[i] = PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(curch, "AccessoriesEnabled"), i.ToString()));
        }
        for (int i = 0; i < TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.AccessoriesColors.Length; i++)
        {
            TempData.AllSavedCharacters[CurrentCharacter].CurrentAppearance.AccessoriesColors[i] = PlayerPrefs.GetString(RuntimeServices.op_Addition(RuntimeServices.op_Addition(curch, "AccessoriesColors"), i.ToString()));
        }
        TempData.AllSavedCharacters[CurrentCharacter].CurrentBike.BikeSteer = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "BikeSteer"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentBike.BikeSteerColor = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "BikeSteerColor"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentBike.BikeFrontTube = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "BikeFrontTube"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentBike.BikeFrontTubeColor = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "BikeFrontTubeColor"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentBike.BikeMainTube = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "BikeMainTube"));
        TempData.AllSavedCharacters[CurrentCharacter].CurrentBike.BikeMainTubeColor = PlayerPrefs.GetInt(RuntimeServices.op_Addition(curch, "BikeMainTubeColor"));
        // Eight entries are read, matching the array size set in InitializeArraySizes.
        for (int i = 0; i < TempData.AllSavedCharacters[CurrentCharacter].CurrentBike.BikeMainMatsColors.Length; i++)
        {
            TempData.AllSavedCharacters[CurrentCharacter].CurrentBike.BikeMainMatsColors[i] = PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(curch, "BikeMainMatsColors"), i.ToString()));
        }
    }

    /// <summary>
    /// Lets the save file name only the save's own classes; any other type in it fails the load,
    /// which then falls back to PlayerPrefs.
    /// </summary>
    private sealed class SaveBinder : SerializationBinder
    {
        /// <summary>
        /// Deserialize calls this method for each type named in the stream. The method matches the
        /// full type name and only the simple assembly name from the parsed AssemblyName, so
        /// differing version or culture parts still bind.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type type in new Type[] { typeof(AllSaved), typeof(SavedCharacter), typeof(SavedAppearance), typeof(SavedBike) })
            {
                if (type.FullName == typeName && type.Assembly.GetName().Name == new System.Reflection.AssemblyName(assemblyName).Name)
                {
                    return type;
                }
            }
            // The first unlisted type stops the whole read. The exception leaves Deserialize and
            // reaches LoadToTempData's catch.
            throw new SerializationException("Not part of a save: " + typeName);
        }
    }
}
