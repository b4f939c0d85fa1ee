/*
 * Keeps one persistent instance that owns the player's save data: the main game save, the
 * inventory and the equipment preset. Each is stored as indented JSON in its own file under
 * Application.persistentDataPath. Init creates any missing file from FirstInit data, loads all
 * three back, and prepares the conversation lists, the equipment database and the hero skill
 * upgrade lists, so Init must run before the getters are used. Cloud sync joins the three JSON
 * texts with "(SPLIT)" and splits them again on load. Hero prefabs, skill upgrade lists, bosses,
 * boss equipment and dungeon presets are Inspector-filled lists, looked up by an index from
 * GameContants or from the current floor.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Newtonsoft.Json;
using I2.Loc;

public class GameDataManager : MonoBehaviour
{

    /// <summary>
    /// These are the inputs of Encrypt and Decrypt. The password and salt feed the key derivation,
    /// and the ASCII bytes of VIKey serve as the CBC initialisation vector, which must match
    /// Rijndael's default 16-byte block.
    /// </summary>
    private static readonly string PasswordHash = "PASSWORD_PLACEHOLDER";
    private static readonly string SaltKey = "SALT_PLACEHOLDER";
    private static readonly string VIKey = "IV_PLACEHOLDER16";

    /// <summary>
    /// Each path is appended to Application.persistentDataPath, so it keeps its leading slash.
    /// </summary>
    public static string SAVED_GAME_PATH = "/save.s";
    public static string SAVED_EQUIPMENT_PATH = "/inventory.s";
    public static string SAVED_EQUIPMENT_PRESET_PATH = "/equipment_preset.s";
    [HideInInspector]
    public static GameDataManager Instance;

    /// <summary>
    /// The three save objects below are created in Init, replaced by every load, and written back
    /// by Save, SaveInventory and SaveEquipmentPreset.
    /// </summary>
    private NewSavedGame newSavedGame;
    private SavedInventory savedInventory;
    private SavedEquipmentPreset savedEquipmentPreset;
    private SavedGame savedGame = new SavedGame();

    /// <summary>
    /// Indexed by GameContants.GetHeroIndex, so the order must match heroSkillUpgrades.
    /// </summary>
    public List<Hero> heroPrefabs;
    public PassiveHealthRegen passiveHealthRegenPrefab;
    public List<LocalizedString> heroLocalizedClasses;
    public EquipmentDatabase equipmentDatabase;
    /// <summary>
    /// bosses and bossEquipments are both indexed by GameContants.GetBossIndex, and bosses is also
    /// indexed by floor in GetBossPrefab, so both lists must keep the same order.
    /// </summary>
    public List<Boss> bosses;
    public List<BossEquipment> bossEquipments;

    private Dictionary<string, Stats> heroStatsDictionary = new Dictionary<string, Stats>();
    private Dictionary<string, Hero> heroGameObject = new Dictionary<string, Hero>();

    public List<HeroSkillUpgradeList> heroSkillUpgrades;

    /// <summary>
    /// GetDungeonCurrentDungeonPreset reads indexes 0 to 4 of this list.
    /// </summary>
    public List<DungeonPreset> dungeonPresets;

    public List<ConversationList> conversationLists;
    LocalizedHeroClass localizedHeroClass;

    [HideInInspector]
    private string selectedHero;

    [HideInInspector]
    public int currentSelectedSavedSlot;

    [HideInInspector]
    public string currentSelectedHeroClass;

    [HideInInspector]
    public bool backFromGameplay;

    [HideInInspector]
    public GameContants.LOADING_SCREEN_TYPE loadingScreenType;

    public bool test;
    public bool enableAds;
    public bool enableTestMoney;
    public bool enableTestFloor;
    public bool enableImmortalAndZeroDmg;
    public bool testFreeBuff;
    public int testFloor;
    public int testLevel;
    public int testRebirth;


    void Awake()
    {
        // The first manager to wake becomes Instance, and a later copy destroys its own
        // GameObject.
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(this.gameObject);
        }

        // Keeps the whole root object alive through scene loads.
        DontDestroyOnLoad(transform.root.gameObject);
    }

    public void Init()
    {
        // Needs a LocalizedHeroClass on the same GameObject, and GetHeroLocalizedClass depends on
        // it.
        localizedHeroClass = GetComponent<LocalizedHeroClass>();
        localizedHeroClass.Init();
        newSavedGame = new NewSavedGame();
        savedInventory = new SavedInventory();
        savedEquipmentPreset = new SavedEquipmentPreset();

        Debug.Log(Application.persistentDataPath + SAVED_GAME_PATH);
        // On first run each missing file is seeded from FirstInit data and written, so the Load
        // calls below find a file.
        if (!System.IO.File.Exists(Application.persistentDataPath + SAVED_GAME_PATH))
        {
            Debug.Log("first init saved game");
            newSavedGame.FirstInit();
            Save();
        }

        if (!System.IO.File.Exists(Application.persistentDataPath + SAVED_EQUIPMENT_PATH))
        {
            savedInventory.FirstInit();
            SaveInventory();
        }

        if (!System.IO.File.Exists(Application.persistentDataPath + SAVED_EQUIPMENT_PRESET_PATH))
        {
            savedEquipmentPreset.FirstInit();
            SaveEquipmentPreset();
        }

        // State is read back from disk even right after seeding, so the resets in Load apply on
        // every start.
        Load();
        LoadEquipment();
        LoadEquipmentPreset();

        foreach (ConversationList conversationList in conversationLists)
        {
            conversationList.Init();
        }

        equipmentDatabase.Init();
        InitHeroSkillUpgrade();
    }

    public void InitVersion()
    {
        newSavedGame.InitVersion();
        Save();
    }

    /// <summary>
    /// Re-seeds and writes only the main save and the inventory, and leaves the preset file and
    /// object as they are.
    /// </summary>
    public void Reset()
    {
        newSavedGame = new NewSavedGame();
        newSavedGame.FirstInit();
        Save();
        savedInventory = new SavedInventory();
        savedInventory.FirstInit();
        SaveInventory();
    }

    public void Load()
    {
        string json = System.IO.File.ReadAllText(Application.persistentDataPath + SAVED_GAME_PATH);
        newSavedGame = JsonConvert.DeserializeObject<NewSavedGame>(json);
        // After each load, the dungeon floor, party slot and free buff are reset through
        // NewSavedGame's own methods before anything reads the save.
        newSavedGame.ResetDungeonFloor();
        newSavedGame.ResetPartySlot();
        newSavedGame.ResetFreeBuff();
    }

    public void Save()
    {
        string json = JsonConvert.SerializeObject(newSavedGame, Formatting.Indented);
        System.IO.File.WriteAllText(Application.persistentDataPath + SAVED_GAME_PATH, json);
    }

    /// <summary>
    /// Expects three parts joined by "(SPLIT)", as built by GetSaveString. Empty parts are dropped,
    /// so an empty section shifts the rest. One part returns false, two parts hit the caught index
    /// error, and a part that is not JSON returns false too.
    /// </summary>
    public bool IsSaveGameCorrect(string data)
    {
        string[] splitData = data.Split(new[] { "(SPLIT)" }, System.StringSplitOptions.RemoveEmptyEntries);
        if (splitData.Length == 1)
        {
            return false;
        }
        try
        {
            // && stops at the first null, for example a part holding the JSON literal null, and
            // the later parts are then not parsed.
            return JsonConvert.DeserializeObject<NewSavedGame>(splitData[0]) != null
               && JsonConvert.DeserializeObject<SavedInventory>(splitData[1]) != null
               && JsonConvert.DeserializeObject<SavedEquipmentPreset>(splitData[2]) != null;
        }
        catch (System.IndexOutOfRangeException)
        {
            return false;
        }
        catch (JsonException)
        {
            return false;
        }
    }

    /// <summary>
    /// Takes a single JSON text holding only the main save. The inventory and preset are left
    /// untouched, the free buff is not reset, and InitVersion writes the result.
    /// </summary>
    public void LoadFromCloud(string data)
    {
        newSavedGame = JsonConvert.DeserializeObject<NewSavedGame>(data);
        newSavedGame.ResetDungeonFloor();
        newSavedGame.ResetPartySlot();
        InitVersion();
    }

    /// <summary>
    /// Three-part cloud text from GetSaveString. Check it with IsSaveGameCorrect first, since a
    /// short array throws. All three files are written to disk with the new state.
    /// </summary>
    public void LoadFromCloud_(string data)
    {
        string[] splitData = data.Split(new[] { "(SPLIT)" }, System.StringSplitOptions.RemoveEmptyEntries);
        newSavedGame = JsonConvert.DeserializeObject<NewSavedGame>(splitData[0]);
        newSavedGame.ResetDungeonFloor();
        newSavedGame.ResetPartySlot();
        newSavedGame.ResetFreeBuff();
        savedInventory = JsonConvert.DeserializeObject<SavedInventory>(splitData[1]);
        savedEquipmentPreset = JsonConvert.DeserializeObject<SavedEquipmentPreset>(splitData[2]);
        // InitVersion writes the main save, so only the other two files need their own write
        // calls.
        InitVersion();
        SaveInventory();
        SaveEquipmentPreset();
    }

    public string GetSaveString()
    {
        string savedGameJson = JsonConvert.SerializeObject(newSavedGame, Formatting.Indented);
        string inventoryJson = JsonConvert.SerializeObject(savedInventory, Formatting.Indented);
        string equipmentPresetJson = JsonConvert.SerializeObject(savedEquipmentPreset, Formatting.Indented);
        // The parts run save, inventory, preset, which is the order IsSaveGameCorrect and
        // LoadFromCloud_ read. A JSON text that itself holds (SPLIT) would add an extra part.
        return savedGameJson + "(SPLIT)" + inventoryJson + "(SPLIT)" + equipmentPresetJson;
    }

    public void LoadEquipment()
    {
        string json = System.IO.File.ReadAllText(Application.persistentDataPath + SAVED_EQUIPMENT_PATH);
        savedInventory = JsonConvert.DeserializeObject<SavedInventory>(json);
    }

    public void SaveInventory()
    {
        string json = JsonConvert.SerializeObject(savedInventory, Formatting.Indented);
        System.IO.File.WriteAllText(Application.persistentDataPath + SAVED_EQUIPMENT_PATH, json);
    }

    public void LoadEquipmentPreset()
    {
        string json = System.IO.File.ReadAllText(Application.persistentDataPath + SAVED_EQUIPMENT_PRESET_PATH);
        savedEquipmentPreset = JsonConvert.DeserializeObject<SavedEquipmentPreset>(json);
    }

    public void SaveEquipmentPreset()
    {
        string json = JsonConvert.SerializeObject(savedEquipmentPreset, Formatting.Indented);
        System.IO.File.WriteAllText(Application.persistentDataPath + SAVED_EQUIPMENT_PRESET_PATH, json);
    }

    public NewSavedGame GetNewSavedGame()
    {
        return newSavedGame;
    }

    public SavedInventory GetSavedInventory()
    {
        return savedInventory;
    }
    public SavedEquipmentPreset GetSavedEquipmentPreset()
    {
        return savedEquipmentPreset;
    }

    public SavedGame GetSavedGame()
    {
        return savedGame;
    }

    public void SetSelectedHero(string heroClass)
    {
    }

    public Hero GetSelectedHero()
    {
        return null;
    }

    public Hero GetHeroPrefab(string heroClass)
    {
        int heroIndex = GameContants.GetHeroIndex(heroClass);
        return heroPrefabs[heroIndex];
    }

    public LocalizedString GetHeroLocalizedClass(string heroClass)
    {
        return localizedHeroClass.GetLocalizedHeroClass(heroClass);
    }

    public Boss GetBossData(string bossName)
    {
        int bossIndex = GameContants.GetBossIndex(bossName);
        return bosses[bossIndex];
    }

    public BossEquipment GetBossEquipment(string bossName)
    {
        int bossIndex = GameContants.GetBossIndex(bossName);
        return bossEquipments[bossIndex];
    }

    /// <summary>
    /// Called from Init, so each hero's upgrade list is set up before GetHeroSkillUpgrade hands it
    /// out.
    /// </summary>
    void InitHeroSkillUpgrade()
    {
        foreach (HeroSkillUpgradeList heroSkillUpgradeList in heroSkillUpgrades)
        {
            heroSkillUpgradeList.InitSkills();
        }
    }

    public HeroSkillUpgradeList GetHeroSkillUpgrade(string heroClass)
    {
        int heroIndex = GameContants.GetHeroIndex(heroClass);
        return heroSkillUpgrades[heroIndex];
    }

    public int GetSkillIndex(string heroClass, HeroSkillUpgrade heroSkillUpgrade)
    {
        int heroIndex = GameContants.GetHeroIndex(heroClass);
        // List.IndexOf returns -1 when the upgrade is not in that hero's list.
        return heroSkillUpgrades[heroIndex].heroSkillUpgrades.IndexOf(heroSkillUpgrade);
    }

    /// <summary>
    /// Derives a 32-byte key from PasswordHash and SaltKey with Rfc2898DeriveBytes, encrypts the
    /// UTF-8 bytes with Rijndael in CBC mode, zero-padding the last block, and returns the result
    /// as Base64.
    /// </summary>
    string Encrypt(string plainText)
    {
        var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
        var keyBytes = new Rfc2898DeriveBytes(PasswordHash, Encoding.ASCII.GetBytes(SaltKey)).GetBytes(256 / 8);
        var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.Zeros };
        var encryptor = symmetricKey.CreateEncryptor(keyBytes, Encoding.ASCII.GetBytes(VIKey));
        byte[] cipherTextBytes;
        using (var memoryStream = new MemoryStream())
        {
            using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
            {
                cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                cryptoStream.FlushFinalBlock();
                cipherTextBytes = memoryStream.ToArray();
                cryptoStream.Close();
            }
            memoryStream.Close();
        }
        return System.Convert.ToBase64String(cipherTextBytes);
    }

    /// <summary>
    /// Uses the same derived key and IV as Encrypt. With no padding mode set, the zero bytes
    /// Encrypt added come back as NUL characters and are trimmed from the end.
    /// </summary>
    string Decrypt(string encryptedText)
    {
        var cipherTextBytes = System.Convert.FromBase64String(encryptedText);
        var keyBytes = new Rfc2898DeriveBytes(PasswordHash, Encoding.ASCII.GetBytes(SaltKey)).GetBytes(256 / 8);
        var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.None };
        var decryptor = symmetricKey.CreateDecryptor(keyBytes, Encoding.ASCII.GetBytes(VIKey));
        var memoryStream = new MemoryStream(cipherTextBytes);
        var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
        byte[] plainTextBytes = new byte[cipherTextBytes.Length];
        var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
        memoryStream.Close();
        cryptoStream.Close();
        return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount).TrimEnd("\0".ToCharArray());
    }

    public DungeonPreset GetDungeonCurrentDungeonPreset()
    {
        int currentFloor = GetNewSavedGame().GetCurrentFloor();

        // Uses the tens digit of the floor and groups it in pairs. Floor 237 gives digit 3 and
        // preset 1, and floor 95 gives digit 9 and preset 4, so the cycle repeats every 100
        // floors.
        int dIndex = (currentFloor / 10) % 10;

        if (dIndex < 2)
        {
            dIndex = 0;
        }
        else if (dIndex < 4)
        {
            dIndex = 1;
        }
        else if (dIndex < 6)
        {
            dIndex = 2;
        }
        else if (dIndex < 8)
        {
            dIndex = 3;
        }
        else if (dIndex < 10)
        {
            dIndex = 4;
        }
        return dungeonPresets[dIndex];
    }

    public Monster GetBossPrefab()
    {
        int currentFloor = GetNewSavedGame().GetCurrentFloor();
        // There is one boss per hundred floors: floors 100 to 199 give index 0 and floor 250 gives
        // 1. A floor below 100 gives -1, which the list rejects with an exception.
        int index = (currentFloor / 100) - 1;
        return bosses[index];
    }

    /// <summary>
    /// The main save, the inventory and the preset are all changed and written here.
    /// </summary>
    public void ProceedToTheNextUniverse()
    {
        newSavedGame.ToTheNextUniverse();
        savedInventory.ToTheNextUniverse();
        savedEquipmentPreset.ToTheNextUniverse();
        Save();
        SaveInventory();
        SaveEquipmentPreset();
    }

    public PassiveHealthRegen GeneratePassiveHealthRegen()
    {
        // Each call clones the prefab into a new scene object, which the caller then holds.
        return Instantiate(passiveHealthRegenPrefab);
    }

}
