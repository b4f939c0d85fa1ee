/*
 * Keeps one player's progress in memory: currencies, floor and universe, hero unlocks and
 * HeroData, the four party slots, upgrade levels, tutorial, boss and artifact flags, free-buff
 * counters, and the timestamps behind free gems and offline gold. FirstInit seeds a new save.
 * InitVersion then runs each one-time migration whose key is missing from initVersions. Most
 * mutators change fields and then call GameDataManager.Instance.Save, so the change is persisted
 * at once. ToTheNextUniverse wipes per-universe progress, keeps a fixed set of upgrade levels and
 * re-applies store purchases. Many lookups index dictionaries directly, so an unknown key throws
 * KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Purchasing;

public class NewSavedGame {
	/// <summary>
	/// Maps a tutorial key to its finished flag. FirstInit adds five keys as false, and
	/// IsAllTutorialFinish reads exactly those five.
	/// </summary>
	public Dictionary<string, bool> finishedTutorials = new Dictionary<string, bool> ();
	/// <summary>
	/// Reference point for offline time. UpdateLastPauseTime measures minutes since this value, and
	/// ResetLastPauseTime or ResetOfflineGold move it to now.
	/// </summary>
	public DateTime lastPauseTime;

	/// <summary>
	/// Start of the free-gem cooldown. IsFreeGemAvailable compares the minutes elapsed since this
	/// value against MAX_MIN_FREE_GEM.
	/// </summary>
	public DateTime lastFreeGemTime;
	public DateTime lastFreeBuffTime;
	/// <summary>
	/// Set to now when OfflineGoldBonus first reaches level 1, by the version 6 migration if that
	/// upgrade was already above 0, and by ResetGoldFactoryTime.
	/// </summary>
	public DateTime goldFactoryTime;
	public int currentFloor;
	/// <summary>
	/// Highest floor reached in the current universe. NextFloor raises it, ResetDungeonFloor
	/// derives the restart floor from it, and ToTheNextUniverse sets it back to 1.
	/// </summary>
	public int maxReachedFloor;
	public int currentUniverse;

    /// <summary>
    /// Net gold passed through ModifyGold since the last ResetEarnedValue. Spending also goes
    /// through ModifyGold with a negative amount, so it lowers this total too, and unlike gold this
    /// total is not clamped at zero.
    /// </summary>
    private long earnedGold;
    /// <summary>
    /// Pending bonus gold collected by ModifyBonusGold. It is not part of gold until ApplyBonusGold
    /// credits it.
    /// </summary>
    private long bonusGold;
    private long earnedShard;
    private long bonusShard;

    /// <summary>
    /// Floor remembered by SetSelectedFloor and copied into currentFloor by RestartDungeonFloor.
    /// </summary>
    private int selectedFloor;

    //  ====================     currency   ====================
    public long gold; // Gold
    /// <summary>
    /// Gold computed by UpdateLastPauseTime for the time away. Each computation replaces the
    /// previous value rather than adding to it, and ResetOfflineGold clears it.
    /// </summary>
    public long offlineGold; // Gold
    /// <summary>
    /// Whole minutes of the last measured absence, truncated from TimeSpan.TotalMinutes, so 95.8
    /// minutes is stored as 95.
    /// </summary>
    public long offlineMin;
    
    public long gem; // Gem
    public long shard; // Shard

    
    public bool enableAds;
    public bool enableRate;


    // share with friends, get gold
    public bool receiveFreeGoldFromSharing;

    /**
     * 	Hero
     */
    public Dictionary<string, HeroData> heroData = new Dictionary<string, HeroData>();
    /// <summary>
    /// Per-class levels kept as plain ints. Cheat and UpgradeHero write here, and InitVersion11
    /// copies these levels into HeroData through GetHeroLevelOld.
    /// </summary>
    public Dictionary<string, int> heroLevels = new Dictionary<string, int>();
    public Dictionary<string, bool> heroUnlocks = new Dictionary<string, bool>();
    /// <summary>
    /// Two counters per hero class, both set to 0 by FirstInit.
    /// </summary>
    public Dictionary<string, List<int>> heroSkillUpgrades = new Dictionary<string, List<int>>();
    /// <summary>
    /// Maps party slot index 0 to 3 to a pair of hero class and hero name. A slot whose class
    /// equals HeroClass.None is empty, and the party methods below loop over indices 0 to 3 by
    /// number.
    /// </summary>
    public Dictionary<int, KeyValuePair<string, string>> partySlots = new Dictionary<int, KeyValuePair<string, string>>();

    /**
     * Boss
     */
    public Dictionary<string, bool> defeatedBoss = new Dictionary<string, bool>();
    /// <summary>
    /// Maps a boss key to four artifact flags. HasMetThisBoss treats a boss as met once any of its
    /// flags is true, and UnlockArtifact sets one flag by index.
    /// </summary>
    public Dictionary<string, List<bool>> artifactUnlocks = new Dictionary<string, List<bool>>();

    /**
	 * 	Party upgrade
	 */
    public Dictionary<string, long> partyUpgradeLevels = new Dictionary<string, long>();

    /**
     *  Mastery upgrade
     */
    public Dictionary<string, bool> masteryUnlocks = new Dictionary<string, bool>();
    public long masteryPoints; // Mastery Point

    /**
	 * 	Statistics
	 */
	public int playTimeCounts;
	/// <summary>
	/// Counts IncreaseReloadCount calls since the last ResetReloadCount or ToTheNextUniverse.
	/// </summary>
	private int reloadCount;

    /**
	 * 	Free buff
	 */
    public int freeBuffCount;
    /// <summary>
    /// Typed free-buff counters. Each GiveFree...Buff method adds MAX_FREE_BUFF to one of them,
    /// SpendFreeBuff takes one from every counter above zero, and ResetFreeBuff zeroes them.
    /// </summary>
    public int freeAutoRestartBuffCount; 
    public int freeExpBuffCount;        
    public int freeGoldBuffCount;        
    public int freeGameSpeedBuffCount;   

    private DG.Tweening.Sequence updateSequence;
    /// <summary>
    /// Maps a version number to a done flag. InitVersion only checks whether a key is present,
    /// through ContainsKey; the stored bool is not consulted.
    /// </summary>
    public Dictionary<double, bool> initVersions = new Dictionary<double, bool>();

    public NewSavedGame() {
		
	}
	
	/// <summary>
	/// Fills a fresh save with defaults. It uses Dictionary.Add, so calling it on an object whose
	/// dictionaries already hold these keys throws ArgumentException. It does not create HeroData
	/// or the upgrade keys added by InitVersion9, 11, 14 and 17. InitVersion therefore has to run
	/// before methods that index those entries, such as ToTheNextUniverse or AddExpToHeroes.
	/// </summary>
	public void FirstInit() {
		// Starting the pause clock now means the first UpdateLastPauseTime measures from the
		// moment the save was created.
		lastPauseTime = System.DateTime.Now;
        currentFloor = 1;
        maxReachedFloor = 1;
        currentUniverse = 1;


		gold = 0;
        offlineGold = 0;
        offlineMin = 0;
        masteryPoints = 0;


        playTimeCounts = 0;
		reloadCount = 0;
        enableAds = false;
        enableRate = false;

        // tutorial
        finishedTutorials.Add(GameContants.Tutorial.MerchantMeetsKnight.Value, false);
		finishedTutorials.Add(GameContants.Tutorial.FirstFight.Value, false);
		finishedTutorials.Add(GameContants.Tutorial.UpgradeHero.Value, false);
		finishedTutorials.Add(GameContants.Tutorial.CollectMinGoldForUnlockPartyUpgrade.Value, false);
		finishedTutorials.Add(GameContants.Tutorial.IntroducePartyUpgrade.Value, false);

        // Hero class level
        heroLevels.Add(GameContants.HeroClass.Knight.Value, 1);
		heroLevels.Add(GameContants.HeroClass.Thief.Value, 1);
		heroLevels.Add(GameContants.HeroClass.Priest.Value, 1);
		heroLevels.Add(GameContants.HeroClass.Archer.Value, 1);
		heroLevels.Add(GameContants.HeroClass.Wizard.Value, 1);
		heroLevels.Add(GameContants.HeroClass.Barbarian.Value, 1);
		heroLevels.Add(GameContants.HeroClass.Druid.Value, 1);
		heroLevels.Add(GameContants.HeroClass.Paladin.Value, 1);
		heroLevels.Add(GameContants.HeroClass.Templar.Value, 1);
		heroLevels.Add(GameContants.HeroClass.Necromancer.Value, 1);


        // Hero class skill upgrade
        heroSkillUpgrades.Add(GameContants.HeroClass.Knight.Value, new List<int>{ 0, 0 });
        heroSkillUpgrades.Add(GameContants.HeroClass.Thief.Value, new List<int> { 0, 0 });
        heroSkillUpgrades.Add(GameContants.HeroClass.Priest.Value, new List<int> { 0, 0 });
        heroSkillUpgrades.Add(GameContants.HeroClass.Archer.Value, new List<int> { 0, 0 });
        heroSkillUpgrades.Add(GameContants.HeroClass.Wizard.Value, new List<int> { 0, 0 });
        heroSkillUpgrades.Add(GameContants.HeroClass.Barbarian.Value, new List<int> { 0, 0 });
        heroSkillUpgrades.Add(GameContants.HeroClass.Druid.Value, new List<int> { 0, 0 });
        heroSkillUpgrades.Add(GameContants.HeroClass.Paladin.Value, new List<int> { 0, 0 });
        heroSkillUpgrades.Add(GameContants.HeroClass.Templar.Value, new List<int> { 0, 0 });
        heroSkillUpgrades.Add(GameContants.HeroClass.Necromancer.Value, new List<int> { 0, 0 });
		
        // Hero class unlock
        heroUnlocks.Add(GameContants.HeroClass.Knight.Value, true);
		heroUnlocks.Add(GameContants.HeroClass.Thief.Value, false);
		heroUnlocks.Add(GameContants.HeroClass.Priest.Value, false);
		heroUnlocks.Add(GameContants.HeroClass.Archer.Value, false);
		heroUnlocks.Add(GameContants.HeroClass.Wizard.Value, false);
		heroUnlocks.Add(GameContants.HeroClass.Barbarian.Value, false);
		heroUnlocks.Add(GameContants.HeroClass.Druid.Value, false);
		heroUnlocks.Add(GameContants.HeroClass.Paladin.Value, false);
		heroUnlocks.Add(GameContants.HeroClass.Templar.Value, false);
		heroUnlocks.Add(GameContants.HeroClass.Necromancer.Value, false);


        /**
		 * Party members
		 */
        partySlots.Add(0, new KeyValuePair<string, string>(GameContants.HeroClass.None.Value, string.Empty));
        partySlots.Add(1, new KeyValuePair<string, string>(GameContants.HeroClass.None.Value, string.Empty));
        partySlots.Add(2, new KeyValuePair<string, string>(GameContants.HeroClass.None.Value, string.Empty));
        partySlots.Add(3, new KeyValuePair<string, string>(GameContants.HeroClass.None.Value, string.Empty));


        /**
		 * Party upgrades
		 */
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.ReloadButtonUpgrade.Value, 0);

        // HeroPool starts at level 1 while the other upgrades here start at 0; ToTheNextUniverse
        // restores the same 1.
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.HeroPool.Value, 1);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.GoldBonus.Value, 0);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.OfflineGoldBonus.Value, 0);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.CostReductionBonus.Value, 0);


        partyUpgradeLevels.Add(GameContants.PartyUpgrade.GameSpeed.Value, 0);

        /**
        *  Mastery Upgrades unlock
        */
        masteryUnlocks.Add(GameContants.MasteryUpgrade.PhysicalDamage.Value, false);
        masteryUnlocks.Add(GameContants.MasteryUpgrade.MagicalDamage.Value, false);
        masteryUnlocks.Add(GameContants.MasteryUpgrade.MaxHp.Value, false);
        masteryUnlocks.Add(GameContants.MasteryUpgrade.HpRegen.Value, false);
        masteryUnlocks.Add(GameContants.MasteryUpgrade.CriticalChance.Value, false);
        masteryUnlocks.Add(GameContants.MasteryUpgrade.CriticalDamage.Value, false);
        masteryUnlocks.Add(GameContants.MasteryUpgrade.DamageReduction.Value, false);
        masteryUnlocks.Add(GameContants.MasteryUpgrade.Evasion.Value, false);

        /*
		 *  boss
		 */
        defeatedBoss.Add(GameContants.Boss.Level100.Value, false);
        defeatedBoss.Add(GameContants.Boss.Level200.Value, false);
        defeatedBoss.Add(GameContants.Boss.Level300.Value, false);
        defeatedBoss.Add(GameContants.Boss.Level400.Value, false);
        defeatedBoss.Add(GameContants.Boss.Level500.Value, false);
        defeatedBoss.Add(GameContants.Boss.Level600.Value, false);
        defeatedBoss.Add(GameContants.Boss.Level700.Value, false);
        defeatedBoss.Add(GameContants.Boss.Level800.Value, false);
        defeatedBoss.Add(GameContants.Boss.Level900.Value, false);
        defeatedBoss.Add(GameContants.Boss.Level1000.Value, false);
        

        /*
        *  artifactUnlocks
         */
        // 1.1
        artifactUnlocks.Add(GameContants.Boss.Level100.Value, new List<bool>{ 
            false, 
            false, 
            false,
            false 
        });

        // 2.1
        artifactUnlocks.Add(GameContants.Boss.Level200.Value, new List<bool>{
            false,
            false,
            false,
            false
        });

        // 3.1
        artifactUnlocks.Add(GameContants.Boss.Level300.Value, new List<bool>{
            false,
            false,
            false,
            false
        });

        // 4.1
        artifactUnlocks.Add(GameContants.Boss.Level400.Value, new List<bool>{
            false,
            false,
            false,
            false
        });

        // 5.1
        artifactUnlocks.Add(GameContants.Boss.Level500.Value, new List<bool>{
            false,
            false,
            false,
            false
        });

        // 6.1
        artifactUnlocks.Add(GameContants.Boss.Level600.Value, new List<bool>{
            false,
            false,
            false,
            false
        });

        // 7.1
        artifactUnlocks.Add(GameContants.Boss.Level700.Value, new List<bool>{
            false,
            false,
            false,
            false
        });

        // 8.1
        artifactUnlocks.Add(GameContants.Boss.Level800.Value, new List<bool>{
            false,
            false,
            false,
            false
        });

        // 9.1
        artifactUnlocks.Add(GameContants.Boss.Level900.Value, new List<bool>{
            false,
            false,
            false,
            false
        });

        // 10.1
        artifactUnlocks.Add(GameContants.Boss.Level1000.Value, new List<bool>{
            false,
            false,
            false,
            false
        });

    }

    /// <summary>
    /// Runs the migrations in ascending version order and skips any whose key is already in
    /// initVersions. Each InitVersionN records its own key, so running this method again does
    /// nothing. The order matters: InitVersion6 reads the OfflineGoldBonus level, InitVersion11
    /// turns heroLevels into HeroData, and InitVersion13 reads the GameSpeed level; FirstInit
    /// creates both of those upgrade keys.
    /// </summary>
    public void InitVersion() {

        if(!initVersions.ContainsKey(GameContants.Values.GAME_VERSION_2_0)) { // version 2.0
            InitVersion2();
        }
        if (!initVersions.ContainsKey(GameContants.Values.GAME_VERSION_6_0)) { // version 6.0
            InitVersion6();
        }
        if (!initVersions.ContainsKey(GameContants.Values.GAME_VERSION_9_0)) { // version 9.0
            InitVersion9();
        }
        if (!initVersions.ContainsKey(GameContants.Values.GAME_VERSION_11_0)) { // version 11.0
            InitVersion11();
        }
        if (!initVersions.ContainsKey(GameContants.Values.GAME_VERSION_13_0)) { // version 13.0
            InitVersion13();
        }
        if (!initVersions.ContainsKey(GameContants.Values.GAME_VERSION_14_0)) { // version 14.0
            InitVersion14();
        }
        if (!initVersions.ContainsKey(GameContants.Values.GAME_VERSION_17_0)) { // version 17.0
            InitVersion17();
        }
    }

    /// <summary>
    /// Starts with no free buffs and backdates both free timers by their full cooldown. By the time
    /// IsFreeGemAvailable runs, the elapsed minutes therefore exceed MAX_MIN_FREE_GEM, and the
    /// first free gem is available at once.
    /// </summary>
    public void InitVersion2() {
        // Add throws on a duplicate key, so each InitVersionN must be reached through
        // InitVersion's guard and not called a second time directly.
        initVersions.Add(GameContants.Values.GAME_VERSION_2_0, true);
        freeBuffCount = 0;
        lastFreeGemTime = System.DateTime.Now.AddMinutes(-GameContants.Values.MAX_MIN_FREE_GEM);
        lastFreeBuffTime = System.DateTime.Now.AddMinutes(-GameContants.Values.MAX_MIN_FREE_BUFF);
    }

    public void InitVersion6() {
        initVersions.Add(GameContants.Values.GAME_VERSION_6_0, true);
        // GetUpgradeLevel returns -1 for a missing key, so a save without OfflineGoldBonus counts
        // as not owning it. A save that already owns the factory gets its timer started at
        // migration time.
        if (GetUpgradeLevel(GameContants.PartyUpgrade.OfflineGoldBonus.Value) > 0) {
            goldFactoryTime = DateTime.Now;
        }
    }

    /// <summary>
    /// Adds four party upgrades at level 0; ToTheNextUniverse carries all four of these levels
    /// over.
    /// </summary>
    public void InitVersion9() {
        initVersions.Add(GameContants.Values.GAME_VERSION_9_0, true);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.HireAll.Value, 0);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.SaveEquipment.Value, 0);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.AutoRestart.Value, 0);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.ConvertGoldToGem.Value, 0);
    }

    /// <summary>
    /// Adds ExpMultiplierBonus and builds one HeroData for each of the ten hero classes, taking the
    /// level from the heroLevels map. SetLevel is called before FirstInit on each new object, and
    /// every class must already be in heroLevels or GetHeroLevelOld throws.
    /// </summary>
    public void InitVersion11() {
        initVersions.Add(GameContants.Values.GAME_VERSION_11_0, true);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.ExpMultiplierBonus.Value, 0);

        HeroData heroData;

        heroData = new HeroData();
        heroData.SetLevel(GetHeroLevelOld(GameContants.HeroClass.Knight.Value));
        heroData.FirstInit();
        this.heroData.Add(GameContants.HeroClass.Knight.Value, heroData);

        heroData = new HeroData();
        heroData.SetLevel(GetHeroLevelOld(GameContants.HeroClass.Thief.Value));
        heroData.FirstInit();
        this.heroData.Add(GameContants.HeroClass.Thief.Value, heroData);

        heroData = new HeroData();
        heroData.SetLevel(GetHeroLevelOld(GameContants.HeroClass.Priest.Value));
        heroData.FirstInit();
        this.heroData.Add(GameContants.HeroClass.Priest.Value, heroData);

        heroData = new HeroData();
        heroData.SetLevel(GetHeroLevelOld(GameContants.HeroClass.Archer.Value));
        heroData.FirstInit();
        this.heroData.Add(GameContants.HeroClass.Archer.Value, heroData);

        heroData = new HeroData();
        heroData.SetLevel(GetHeroLevelOld(GameContants.HeroClass.Wizard.Value));
        heroData.FirstInit();
        this.heroData.Add(GameContants.HeroClass.Wizard.Value, heroData);

        heroData = new HeroData();
        heroData.SetLevel(GetHeroLevelOld(GameContants.HeroClass.Barbarian.Value));
        heroData.FirstInit();
        this.heroData.Add(GameContants.HeroClass.Barbarian.Value, heroData);

        heroData = new HeroData();
        heroData.SetLevel(GetHeroLevelOld(GameContants.HeroClass.Druid.Value));
        heroData.FirstInit();
        this.heroData.Add(GameContants.HeroClass.Druid.Value, heroData);

        heroData = new HeroData();
        heroData.SetLevel(GetHeroLevelOld(GameContants.HeroClass.Paladin.Value));
        heroData.FirstInit();
        this.heroData.Add(GameContants.HeroClass.Paladin.Value, heroData);

        heroData = new HeroData();
        heroData.SetLevel(GetHeroLevelOld(GameContants.HeroClass.Templar.Value));
        heroData.FirstInit();
        this.heroData.Add(GameContants.HeroClass.Templar.Value, heroData);

        heroData = new HeroData();
        heroData.SetLevel(GetHeroLevelOld(GameContants.HeroClass.Necromancer.Value));
        heroData.FirstInit();
        this.heroData.Add(GameContants.HeroClass.Necromancer.Value, heroData);
    }

    /// <summary>
    /// Collapses any GameSpeed level above 0 to 1, so a save at level 3 becomes level 1. Level 0 is
    /// left alone, and so is a missing key, for which GetUpgradeLevel gives -1.
    /// </summary>
    public void InitVersion13() {
        initVersions.Add(GameContants.Values.GAME_VERSION_13_0, true);
        if (GetUpgradeLevel(GameContants.PartyUpgrade.GameSpeed.Value) > 0) {
            partyUpgradeLevels[GameContants.PartyUpgrade.GameSpeed.Value] = 1;
        }
    }

    /// <summary>
    /// Adds ShardBonus and ShardFactory at 0.
    /// </summary>
    public void InitVersion14() {
        initVersions.Add(GameContants.Values.GAME_VERSION_14_0, true);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.ShardBonus.Value, 0);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.ShardFactory.Value, 0);

        // Also calls InitThirdRing on the saved equipment preset, so GameDataManager.Instance must
        // be able to return that preset when this migration runs.
        GameDataManager.Instance.GetSavedEquipmentPreset().InitThirdRing();
    }

    /// <summary>
    /// Adds Warp at level 0. ToTheNextUniverse reads this key with the indexer, so it throws on a
    /// save that has not been through this migration.
    /// </summary>
    public void InitVersion17() {
        initVersions.Add(GameContants.Values.GAME_VERSION_17_0, true);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.Warp.Value, 0);
    }

    /// <summary>
    /// Sets all ten old-style hero levels to 100, unlocks the heroes, marks the five tutorials
    /// done, jumps to universe 10 and floor 500, sets ten free buffs and large gold and gem
    /// balances, then saves. It writes heroLevels rather than HeroData, so GetHeroLevel does not
    /// change.
    /// </summary>
    public void Cheat() {
        heroLevels[GameContants.HeroClass.Knight.Value] = 100;
		heroLevels[GameContants.HeroClass.Thief.Value] = 100;
		heroLevels[GameContants.HeroClass.Priest.Value] = 100;
		heroLevels[GameContants.HeroClass.Archer.Value] = 100;
		heroLevels[GameContants.HeroClass.Wizard.Value] = 100;
		heroLevels[GameContants.HeroClass.Barbarian.Value] = 100;
		heroLevels[GameContants.HeroClass.Druid.Value] = 100;
		heroLevels[GameContants.HeroClass.Paladin.Value] = 100;
		heroLevels[GameContants.HeroClass.Templar.Value] = 100;
		heroLevels[GameContants.HeroClass.Necromancer.Value] = 100;
		UnlockHero(GameContants.HeroClass.Knight.Value);
		UnlockHero(GameContants.HeroClass.Thief.Value);
		UnlockHero(GameContants.HeroClass.Priest.Value);
		UnlockHero(GameContants.HeroClass.Archer.Value);
		UnlockHero(GameContants.HeroClass.Wizard.Value);
		UnlockHero(GameContants.HeroClass.Priest.Value);
		UnlockHero(GameContants.HeroClass.Barbarian.Value);
		UnlockHero(GameContants.HeroClass.Druid.Value);
		UnlockHero(GameContants.HeroClass.Paladin.Value);
		UnlockHero(GameContants.HeroClass.Templar.Value);
		UnlockHero(GameContants.HeroClass.Necromancer.Value);
		FinishTutorial(GameContants.Tutorial.MerchantMeetsKnight.Value);
		FinishTutorial(GameContants.Tutorial.FirstFight.Value);
		FinishTutorial(GameContants.Tutorial.UpgradeHero.Value);
		FinishTutorial(GameContants.Tutorial.CollectMinGoldForUnlockPartyUpgrade.Value);
		FinishTutorial(GameContants.Tutorial.IntroducePartyUpgrade.Value);
        currentUniverse = 10;
        maxReachedFloor = 500;
        currentFloor = 500;
        freeBuffCount = 10;
        gold = 9999999;
		gem = 9999999;
		GameDataManager.Instance.Save();

    }

    /// <summary>
    /// Clears the unlock and old level maps. It then re-adds an unlock flag for each of the ten
    /// classes, with only Knight unlocked, and resets that class's HeroData. heroData must already
    /// hold every class, which InitVersion11 provides.
    /// </summary>
    private void ResetHeroData() {
        heroUnlocks.Clear();
        heroLevels.Clear();
        ResetHeroData(GameContants.HeroClass.Knight.Value, true);
        ResetHeroData(GameContants.HeroClass.Thief.Value, false);
        ResetHeroData(GameContants.HeroClass.Priest.Value, false);
        ResetHeroData(GameContants.HeroClass.Archer.Value, false);
        ResetHeroData(GameContants.HeroClass.Wizard.Value, false);
        ResetHeroData(GameContants.HeroClass.Barbarian.Value, false);
        ResetHeroData(GameContants.HeroClass.Druid.Value, false);
        ResetHeroData(GameContants.HeroClass.Paladin.Value, false);
        ResetHeroData(GameContants.HeroClass.Templar.Value, false);
        ResetHeroData(GameContants.HeroClass.Necromancer.Value, false);
    }

    /// <summary>
    /// Uses Add on heroUnlocks, so the map must be cleared first, as the overload above does. The
    /// hero's level goes to 1, its experience is reset and its skill points go to 0.
    /// </summary>
    private void ResetHeroData(string heroClass, bool unlock) {
        heroUnlocks.Add(heroClass, unlock);
        heroData[heroClass].SetLevel(1);
        heroData[heroClass].ResetExp();
        heroData[heroClass].SetSkillPoint(0);
    }

	/// <summary>
	/// Party slots and hero progress are reset. HireAll, AutoRestart, SaveEquipment,
	/// ConvertGoldToGem, GameSpeed, ShardFactory and Warp keep their levels; the other upgrades
	/// return to 0, except HeroPool, which returns to 1. Floor, gold, shard, offline gold and the
	/// reload count are reset. Gem, mastery data, tutorials, defeated bosses and artifacts are
	/// untouched. Owned store products are then re-applied.
	/// </summary>
	public void ToTheNextUniverse()
    {
        ResetPartySlot();
        ResetHeroData();

        //Party upgrade
        long hire_all = partyUpgradeLevels[GameContants.PartyUpgrade.HireAll.Value];
        // These reads must come before partyUpgradeLevels.Clear below. The indexer throws unless
        // InitVersion9, 14 and 17 have created the keys.
        long auto_restart = partyUpgradeLevels[GameContants.PartyUpgrade.AutoRestart.Value];
        long save_equipment = partyUpgradeLevels[GameContants.PartyUpgrade.SaveEquipment.Value];
        long gold_to_gem = partyUpgradeLevels[GameContants.PartyUpgrade.ConvertGoldToGem.Value];
        long game_speed = partyUpgradeLevels[GameContants.PartyUpgrade.GameSpeed.Value];
        long shard_factory = partyUpgradeLevels[GameContants.PartyUpgrade.ShardFactory.Value];
        long warp = partyUpgradeLevels[GameContants.PartyUpgrade.Warp.Value];
        partyUpgradeLevels.Clear();
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.ReloadButtonUpgrade.Value, 0);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.ExpMultiplierBonus.Value, 0);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.HeroPool.Value, 1);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.GoldBonus.Value, 0);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.OfflineGoldBonus.Value, 0);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.CostReductionBonus.Value, 0);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.ShardBonus.Value, 0);

        partyUpgradeLevels.Add(GameContants.PartyUpgrade.HireAll.Value, hire_all);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.AutoRestart.Value, auto_restart);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.SaveEquipment.Value, save_equipment);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.ConvertGoldToGem.Value, gold_to_gem);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.GameSpeed.Value, game_speed);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.ShardFactory.Value, shard_factory);
        partyUpgradeLevels.Add(GameContants.PartyUpgrade.Warp.Value, warp);

		// The universe counter is not capped here; within this class, MAX_UNIVERSE is checked only
		// by CanGoToNextUniverse.
		currentUniverse++;
		currentFloor = 1;
		maxReachedFloor = 1;
		gold = 0;
        shard = 0;
		offlineGold = 0;
		offlineMin = 0;
		reloadCount = 0;


        // Purchases are re-applied only when the store reports it is initialized. Otherwise
        // purchased hero unlocks and maxed upgrades stay reset by the steps above.
        if (PurchaseManager.Instance.IsInitialized()) {
            ApplySaveFromPurchase(PurchaseManager.Instance.GetAllProduct());
        }
    }

    public void RemoveAd() {
        enableAds = false;
    }
    
    /// <summary>
    /// Adds the remove-ad bonus straight to the balances, bypassing ModifyGold and ModifyShard. The
    /// earned totals are therefore unchanged, and nothing is saved here.
    /// </summary>
    public void AddBonusForRemoveAd() {
        gold += GameContants.Values.FREE_GOLD_REMOVE_AD;
        shard += GameContants.Values.FREE_SHARD_REMOVE_AD;
    }

    /// <summary>
    /// Restarts the cooldown from now before granting the gem, then saves. ModifyGem also saves, so
    /// two saves happen.
    /// </summary>
    public void GiveFreeGem() {
        lastFreeGemTime = System.DateTime.Now;
        ModifyGem(GameContants.Values.FREE_GEM);
		GameDataManager.Instance.Save();
    }
    
    public bool IsFreeGemAvailable() {
        System.TimeSpan span = System.DateTime.Now.Subtract(lastFreeGemTime);
        Debug.Log("free gem min: "+ span.TotalMinutes);
        // The comparison is strict: exactly MAX_MIN_FREE_GEM minutes elapsed is not yet enough. A
        // clock set backwards gives a negative span, so the gem stays unavailable.
        return span.TotalMinutes > GameContants.Values.MAX_MIN_FREE_GEM;
    }

    public int GetFreeBuffCount() {
        return freeBuffCount;
    }
    /// <summary>
    /// Sets freeBuffCount to MAX_FREE_BUFF rather than adding to it, so unused buffs do not stack.
    /// The typed grants below add instead.
    /// </summary>
    public void GiveFreeBuff() {
        freeBuffCount = GameContants.Values.MAX_FREE_BUFF;
        GameDataManager.Instance.Save();
    }

    /// <summary>
    /// Adds MAX_FREE_BUFF to the auto-restart counter, so repeated grants stack, then saves; the
    /// exp, gold and game-speed grants below follow the same pattern.
    /// </summary>
    public void GiveFreeAutoRestartBuff()
    {
        freeAutoRestartBuffCount += GameContants.Values.MAX_FREE_BUFF;
        GameDataManager.Instance.Save();
    }

    public void GiveFreeExpBuff()
    {
        freeExpBuffCount += GameContants.Values.MAX_FREE_BUFF;
        GameDataManager.Instance.Save();
    }

    public void GiveFreeGoldBuff()
    {
        freeGoldBuffCount += GameContants.Values.MAX_FREE_BUFF;
        GameDataManager.Instance.Save();
    }

    public void GiveFreeGameSpeedBuff()
    {
        freeGameSpeedBuffCount += GameContants.Values.MAX_FREE_BUFF;
        GameDataManager.Instance.Save();
    }

    public int GetFreeAutoRestartBuffCount() {
        return freeAutoRestartBuffCount;
    }

    /// <summary>
    /// Never lets the counter go below zero. The private spend methods are reached only through
    /// SpendFreeBuff.
    /// </summary>
    private void SpendFreeAutoRestartBuff() {
        if (freeAutoRestartBuffCount > 0) {
            freeAutoRestartBuffCount--;
        }
    }

    public int GetFreeExpBuffCount()
    {
        return freeExpBuffCount;
    }

    private void SpendFreeExpBuff()
    {
        if (freeExpBuffCount > 0)
        {
            freeExpBuffCount--;
        }
    }

    public int GetFreeGoldBuffCount()
    {
        return freeGoldBuffCount;
    }

    private void SpendFreeGoldBuff()
    {
        if (freeGoldBuffCount > 0)
        {
            freeGoldBuffCount--;
        }
    }

    public int GetFreeGameSpeedBuffCount()
    {
        return freeGameSpeedBuffCount;
    }

    private void SpendFreeGameSpeedBuff()
    {
        if (freeGameSpeedBuffCount > 0)
        {
            freeGameSpeedBuffCount--;
        }
    }

    /// <summary>
    /// Takes one charge from each of the four typed counters that is above zero, then saves once.
    /// freeBuffCount is not changed.
    /// </summary>
    public void SpendFreeBuff() {
        SpendFreeGameSpeedBuff();
        SpendFreeExpBuff();
        SpendFreeGoldBuff();
        SpendFreeAutoRestartBuff();

        GameDataManager.Instance.Save();
    }

    /// <summary>
    /// Zeroes the typed counters without saving; freeBuffCount keeps its value.
    /// </summary>
    public void ResetFreeBuff() {
        freeAutoRestartBuffCount = 0;
        freeExpBuffCount = 0;
        freeGoldBuffCount = 0;
        freeGameSpeedBuffCount = 0;
    }

    /// <summary>
    /// Only the exp and game-speed counters are checked here, so holding gold or auto-restart
    /// charges alone gives false.
    /// </summary>
    public bool IsFreeBuffAvailable() {
        return freeExpBuffCount > 0 || freeGameSpeedBuffCount > 0;
    }

    public bool IsFreeExpBuffAvailable() {
        return freeExpBuffCount > 0;
    }

    public bool IsFreeGoldBuffAvailable() {
        return freeGoldBuffCount > 0;
    }

    public bool IsFreeGameSpeedBuffAvailable() {
        return freeGameSpeedBuffCount > 0;
    }

    /// <summary>
    /// Free buffs can be claimed from FREE_BUFF_FLOOR onward in the first universe, and from the
    /// start of any later universe.
    /// </summary>
    public bool IsFreeBuffAvailableToGet() {
        return maxReachedFloor >= GameContants.Values.FREE_BUFF_FLOOR || currentUniverse > 1;
    }

    public void LogElapseTime() {

    }

    public void IncreaseReloadCount() {
        reloadCount++;
    }

    public void ResetReloadCount() {
        reloadCount = 0;
    }

    public int GetReloadCount() {
        return reloadCount;
    }

	/**
	 *	Tutorial
	 */
    public bool IsAllTutorialFinish() {
        // Indexes the five tutorial keys that FirstInit adds; a save missing one of them throws
        // KeyNotFoundException.
        return finishedTutorials[GameContants.Tutorial.MerchantMeetsKnight.Value] &&
            finishedTutorials[GameContants.Tutorial.FirstFight.Value] &&
            finishedTutorials[GameContants.Tutorial.UpgradeHero.Value] &&
            finishedTutorials[GameContants.Tutorial.CollectMinGoldForUnlockPartyUpgrade.Value] &&
            finishedTutorials[GameContants.Tutorial.IntroducePartyUpgrade.Value];
    }
    
    /// <summary>
    /// Throws for a name that was never added. FinishTutorial, by contrast, adds an unknown name
    /// through the indexer setter.
    /// </summary>
    public bool IsTutorialFinish (string tutorialName) {
		return finishedTutorials [tutorialName];
	}
	
	public void FinishTutorial (string tutorialName) {
		finishedTutorials [tutorialName] = true;
		GameDataManager.Instance.Save();
	}

	/**
	 *	Party upgrade
	 */
	public long GetUpgradeLevel (string type) {
		// Returns -1 rather than 0 for an upgrade without an entry. Callers testing > 0 treat it
		// as locked, and callers doing arithmetic must handle the -1.
		if (partyUpgradeLevels.ContainsKey (type)) {
			return partyUpgradeLevels [type];
		}
		return -1;
	}

    /// <summary>
    /// A missing entry and level 0 both count as locked.
    /// </summary>
    public bool IsPartyUpgradeUnlocked (string type) {
        if (partyUpgradeLevels.ContainsKey(type)) {
            return partyUpgradeLevels[type] > 0;
        }
        return false;
    }
	
	public bool CanUpgradeThisPartyUpgrade (string type) {
		long level = 0;
		if (partyUpgradeLevels.ContainsKey (type)) {
			level = partyUpgradeLevels [type];
		}
		// A missing entry is priced here as level 0, unlike GetUpgradeLevel's -1. The check reads
		// the stored gold field rather than GetGold, so the test-money override does not affect
		// it.
		long needGold = GameContants.GetUpgradePrice (type, level);
		return gold >= needGold;
	}
	
	/// <summary>
	/// Charges the price for the current level through ModifyGold, which clamps gold at 0 and
	/// saves, then raises the level by one within 0 and the maximum. For example, level 2 with a
	/// maximum of 10 becomes 3, and a level already at the maximum stays there.
	/// </summary>
	public void LevelUpUpgrade (string type) {
		long level = 0;
		if (partyUpgradeLevels.ContainsKey (type)) {
			level = partyUpgradeLevels [type];
		}
		long needGold = GameContants.GetUpgradePrice (type, level);
		ModifyGold(-needGold);
		
		// The long arguments convert to float for Mathf.Clamp, and the result is cast back to
		// long.
		level = (long)Mathf.Clamp (level + 1, 0, GameContants.GetMaxUpgradeLevel (type));
		if (partyUpgradeLevels.ContainsKey (type)) {
			partyUpgradeLevels [type] = level;
            // The first purchase of OfflineGoldBonus, when its level reaches 1, starts the gold
            // factory timer; later levels keep the existing start time.
            if (type.Equals(GameContants.PartyUpgrade.OfflineGoldBonus.Value) && level == 1) {
                goldFactoryTime = DateTime.Now;
            }
        }
		GameDataManager.Instance.Save();
	}

    /// <summary>
    /// Sets the level straight to the maximum at no gold cost, then saves. The indexer setter adds
    /// the key if it is missing.
    /// </summary>
    public void MaxLevelPartyUpgrade(string upgradeKey) {
        partyUpgradeLevels[upgradeKey] = GameContants.GetMaxUpgradeLevel(upgradeKey);
        GameDataManager.Instance.Save();
    }

    /// <summary>
    /// Calls MaxLevelPartyUpgrade for every key that GetAllParyUpgrades returns, so one save
    /// happens per upgrade.
    /// </summary>
    public void MaxLevelAllPartyUpgrade() {
        foreach (string eachUpgrade in GameContants.GetAllParyUpgrades()) {
            MaxLevelPartyUpgrade(eachUpgrade);
        }
    }

    /// <summary>
    /// Like AddBonusForRemoveAd, this writes the balances directly, with no save and no change to
    /// the earned totals.
    /// </summary>
    public void AddBonusForMaxLevelAllPartyUpgrade() {
        gold += GameContants.Values.FREE_GOLD_UNLOCK_ALL_UPGRADES;
        shard += GameContants.Values.FREE_SHARD_UNLOCK_ALL_UPGRADES;
    }

	/*
	 *	statistic
	 */
	public void IncreasePlayTimeCounts () {
		playTimeCounts ++;
	}
	
	public int GetPlayTimeCounts () {
		return playTimeCounts;
	}
	
	/*
	 *	Dungeon
	 */
	public int NextFloor () {
		// With the test-floor switch on, jumps straight to testFloor instead of advancing by one.
		// In both cases the max floor is raised if it was passed, and the save is written before
		// the new floor is returned.
		if (!GameDataManager.Instance.enableTestFloor) {
			currentFloor ++;
		} else {
			currentFloor = GameDataManager.Instance.testFloor;
		}
		if (currentFloor > maxReachedFloor) {
            maxReachedFloor = currentFloor;
        }
        GameDataManager.Instance.Save();
		return currentFloor;
	}

	public void SetSelectedFloor (int selectedFloor) {
		this.selectedFloor = selectedFloor;
	}

	/// <summary>
	/// Changes neither maxReachedFloor nor the save.
	/// </summary>
	public void SetCurrentFloor(int currentFloor) {
		this.currentFloor = currentFloor;
    }

	public int GetCurrentFloor () {
		return currentFloor;
	}
	
	public int GetMaxReachFloor () {
		return maxReachedFloor;
	}
	
	/*
	 *	Free gold from sharing
	 */
	public bool HasReceivedFreeGoldFromSharing () {
		return receiveFreeGoldFromSharing;
	}
	
	public void GiveFreeGoldFromSharing () {
		// A one-time reward: once the flag is set, later calls return before gold is touched.
		if (receiveFreeGoldFromSharing) {
			return;
		}

		receiveFreeGoldFromSharing = true;
		ModifyGold (GameContants.Values.FREE_SHARE_GOLD);
		GameDataManager.Instance.Save();
	}

	public bool IsAdsEnabled () {
        // Returns false whatever enableAds holds.
        return false;
    }

    public void SetEnableAds (bool enable) {
        enableAds = enable;
        GameDataManager.Instance.Save();
    }

    public void SetEnableRate (bool enable) {
        enableRate = enable;
        GameDataManager.Instance.Save();
    }
    public bool IsRateEnable () {
        return enableRate;
    }


	/*
	 *	Gem
	 */
	public void AddFreeGem () {
		ModifyGem(GameContants.Values.FREE_GEM);
	}
	
	public void ModifyGem (long newGem) {
		gem += newGem;
		// Negative amounts spend gem, and the result is floored at 0, so spending 50 while holding
		// 30 leaves 0 rather than -20. Every call saves.
		if (gem <= 0) {
			gem = 0;
		}
		GameDataManager.Instance.Save();
	}
	
	public long GetGem () {
		// With enableTestMoney on, reports TestMoney instead of the stored gem. ModifyGem still
		// works on the real balance, so spending under test money can clamp the real balance to 0.
		return GameDataManager.Instance.enableTestMoney ? GameContants.Values.TestMoney : gem;
	}

    /*
    *	Shard
    */
    public void ModifyShard(long newShard) {
        // earnedShard receives the full signed amount even when the balance below is clamped to 0.
        earnedShard += newShard;

        shard += newShard;
        if (shard <= 0) {
            shard = 0;
        }
        GameDataManager.Instance.Save();
    }

    /// <summary>
    /// The parameter shadows the shard field, so this adds the argument, not the balance. The
    /// pending amount reaches shard only when ApplyBonusShard runs.
    /// </summary>
    public void ModifyBonusShard(long shard) {
        bonusShard += shard;
    }

    public long GetShard() {
        return GameDataManager.Instance.enableTestMoney ? GameContants.Values.TestMoney : shard;
    }

    public long GetEarnedShard() {
        return earnedShard;
    }

    public long GetBonusShard() {
        return bonusShard;
    }

    /// <summary>
    /// Credits bonusShard through ModifyShard, which also counts it in earnedShard. bonusShard is
    /// not cleared here, so a second call credits it again until ResetEarnedValue or
    /// ResetEarnedShard zeroes it.
    /// </summary>
    public void ApplyBonusShard() {
        ModifyShard(bonusShard);
    }

    /*
     *	Gold
     */
    public void ModifyGold (long newGold) {
        // Example: with gold 100, ModifyGold(-150) leaves gold at 0 while earnedGold drops by the
        // full 150. Every call saves.
        earnedGold += newGold;

        gold += newGold;
        if (gold < 0) {
            gold = 0;
        }
        GameDataManager.Instance.Save();
    }

    /// <summary>
    /// The parameter shadows the gold field, so only the argument is added to the pending bonus.
    /// </summary>
    public void ModifyBonusGold(long gold) {
        bonusGold += gold;
    }

    /// <summary>
    /// bonusGold is not cleared here, so a repeated call credits it again until ResetEarnedValue
    /// zeroes it.
    /// </summary>
    public void ApplyBonusGold() {
        ModifyGold(bonusGold);
    }

    public long GetBonusGold() {
        return bonusGold;
    }

    /// <summary>
    /// As with GetGem, the test-money override changes only what is reported, not the stored
    /// balance.
    /// </summary>
    public long GetGold () {
        return GameDataManager.Instance.enableTestMoney ? GameContants.Values.TestMoney : gold;
    }

    public long GetEarnedGold() {
        return earnedGold;
    }

    /// <summary>
    /// Clears the earned and pending totals for both currencies; ResetEarnedShard below clears only
    /// the shard pair.
    /// </summary>
    public void ResetEarnedValue() {
        earnedGold = 0;
        bonusGold = 0;
        earnedShard = 0;
        bonusShard = 0;
    }

    public void ResetEarnedShard() {
        earnedShard = 0;
        bonusShard = 0;
    }

    /// <summary>
    /// Moves the player to the first floor of the ten-floor block that contains maxReachedFloor.
    /// With a maximum of 37 this gives 37 - 7 + 1 = 31; 40 ends a block, so 40 - 0 - 9 = 31; a
    /// maximum of 10 gives 1. Nothing is saved here.
    /// </summary>
    public void ResetDungeonFloor()
	{
		if (maxReachedFloor % 10 > 0)
		{
			currentFloor = maxReachedFloor - maxReachedFloor % 10 + 1;
		}
		else {
			currentFloor = maxReachedFloor - maxReachedFloor % 10 - 9;
		}
	}

    public void RestartDungeonFloor()
    {
        // Returns to the floor stored by SetSelectedFloor, without saving and without touching
        // maxReachedFloor.
        currentFloor = selectedFloor;
    }

    /// <summary>
    /// Reads the plain int map, which ResetHeroData empties; a class with no entry throws
    /// KeyNotFoundException.
    /// </summary>
    public int GetHeroLevelOld(string heroClass) {
        return heroLevels[heroClass];
    }

    /// <summary>
    /// Reads the level from HeroData and casts the result of GetLevel to int.
    /// </summary>
    public int GetHeroLevel (string heroClass) {
        return (int)heroData[heroClass].GetLevel();
    }

	public HeroData GetHeroData (string heroClass) {
		return heroData [heroClass];
	}

    /*
	 *	Hero unlock 
	 */
    public bool IsHeroUnlocked (string heroClass) {
		// Throws for a class that is not in heroUnlocks; ResetHeroData re-adds the ten classes.
		return heroUnlocks [heroClass];
	}
	
	public void UnlockHero (string heroClass) {
		// The indexer setter adds an unknown class. Nothing is saved here, so callers rely on a
		// later save.
		heroUnlocks [heroClass] = true;
	}
	
	/// <summary>
	/// Unlocks each class returned by GetAllHeroClass, without saving.
	/// </summary>
	public void UnlockAllHero () {
		foreach (string eachHero in GameContants.GetAllHeroClass ()) {
			UnlockHero (eachHero);
		}
	}

    /// <summary>
    /// Adds the unlock-all-heroes bonus directly to the balances, with no save.
    /// </summary>
    public void AddBonusForUnlockAllHero() {
        gold += GameContants.Values.FREE_GOLD_UNLOCK_ALL_HEROES;
        shard += GameContants.Values.FREE_SHARD_UNLOCK_ALL_HEROES;
    }

    public List<string> GetAllUnlockHero () {
		List<string> allHeroClasses = new List<string> ();
        foreach (KeyValuePair<string, bool> entry in heroUnlocks) {
			if (entry.Value) {
				// Knight is left out of the result even though FirstInit and ResetHeroData unlock
				// it.
				if (!entry.Key.Equals (GameContants.HeroClass.Knight.Value)) {
					allHeroClasses.Add (entry.Key);
				}
			}
		}
		return allHeroClasses;
	}


    /*
	 *	Hero class levels
	 */

    public void AddExpToHeroes (long exp) {
        // Gives experience once to each distinct class in the four party slots: empty slots are
        // skipped, and a class held in two slots is credited once. Each class's AddExp gets that
        // class's own multiplier. A level-up is only logged, and one save follows the loop. Every
        // class in the party needs a heroData entry.
        List<string> heroesNoDuplicate = new List<string>();

        for (int slotIndex = 0; slotIndex != 4; slotIndex++) {          //Party members
            KeyValuePair<string, string> slot_to_hero = partySlots[slotIndex];
            string heroClass = slot_to_hero.Key;
            if (!slot_to_hero.Key.Equals(GameContants.HeroClass.None.Value)) {
                if (!heroesNoDuplicate.Contains(heroClass)) {
                    heroesNoDuplicate.Add(heroClass);
                    float expMultiplier = GameContants.GetExpMultiplierOfEachClass(heroClass);
                    bool isLevelUp = heroData[heroClass].AddExp(exp, expMultiplier);
					if (isLevelUp) {
						Debug.Log(string.Format("{0} level up", slot_to_hero.Key));
                    }
                }
            }
        }
        GameDataManager.Instance.Save();
    }

    public void ResetPartySlot () {
        // Rewrites slots 0 to 3 with the empty marker, without saving.
        for (int i = 0; i != 4; i++) {                                                      // Party members
            partySlots[i] = new KeyValuePair<string, string>(GameContants.HeroClass.None.Value, string.Empty);
        }
    }

    /// <summary>
    /// True only when none of slots 0 to 3 holds HeroClass.None.
    /// </summary>
    public bool IsPartyFull () {                                                              // Party members - Is full
        for (int i = 0; i != 4; i++) {
            if (partySlots[i].Key.Equals(GameContants.HeroClass.None.Value)) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Puts the hero in the lowest-numbered empty slot and returns that index. With no empty slot
    /// nothing is stored and 0 is still returned, exactly as for a real assignment to slot 0, so
    /// IsPartyFull is what tells the two cases apart.
    /// </summary>
    public int AssignHeroToPartySlot(string heroClass, string heroName) {
        int slotIndex = 0;
        for (int i = 0; i != 4; i++) {                                                      // Party members
            if (partySlots[i].Key.Equals(GameContants.HeroClass.None.Value)) {
				Debug.Log("assign: " + heroClass +", i: " + i);
                partySlots[i] = new KeyValuePair<string, string>(heroClass, heroName);
                slotIndex = i;
                break;
            }
        }
        return slotIndex;
    }

    public void AssignHeroesToParty(List<Hero> heroes) {                                  // Party members

        // Slots and party-member equipment are reset first. List position i then becomes slot i,
        // and AutoEquip is called for that slot with the hero's class.
        ResetPartySlot();
        GameDataManager.Instance.GetSavedInventory().ResetPartyMemberEquipment();

        for (int slotIndex = 0; slotIndex != heroes.Count; slotIndex++) {
            Hero hero = heroes[slotIndex];
            partySlots[slotIndex] = new KeyValuePair<string, string>(hero.heroClass, hero.GetHeroName());

            GameDataManager.Instance.GetSavedInventory().AutoEquip(slotIndex, hero.heroClass);
        }
    }

    /// <summary>
    /// Empties the slot, then packs the remaining heroes into the lowest slots so the party has no
    /// gaps. For example, with three heroes, removing one leaves the other two in slots 0 and 1,
    /// and slots 2 and 3 empty.
    /// </summary>
    public void RemoveHeroFromPartySlot (int slotIndex) {
        partySlots[slotIndex] = new KeyValuePair<string, string>(GameContants.HeroClass.None.Value, string.Empty);
        List<KeyValuePair<string, string>> heroes = new List<KeyValuePair<string, string>>();

        foreach (KeyValuePair<int, KeyValuePair<string, string>> entry in partySlots) {
            KeyValuePair<string, string> slot_to_hero = entry.Value;

            if (!slot_to_hero.Key.Equals(GameContants.HeroClass.None.Value)) {
                heroes.Add(slot_to_hero);
            }
        }

        // Slots are reset before refilling, so every slot from heroes.Count up to 3 ends up empty.
        ResetPartySlot();

        for (int i = 0; i != 4; i++) {
            if (i < heroes.Count) {
                partySlots[i] = heroes[i];
            }
        }
    }

    public string GetHeroClassFromPartyIndex(int slotIndex) {
        return partySlots[slotIndex].Key;
    }

    public string GetHeroNameFromPartyIndex(int slotIndex) {
        return partySlots[slotIndex].Value;
    }

    /// <summary>
    /// Counts non-empty slots; a party of zero or one hero gives false.
    /// </summary>
    public bool HasMoreThanOneHeroInParty () {
        int currentCountHero = 0;
        foreach (KeyValuePair<int, KeyValuePair<string, string>> entry in partySlots) {
            KeyValuePair<string, string> slot_to_hero = entry.Value;

            if (!slot_to_hero.Key.Equals(GameContants.HeroClass.None.Value)) {
                currentCountHero++;
            }
        }
        return currentCountHero >= 2;
    }

    public Dictionary<int, KeyValuePair<string, string>> GetPartySlots()
    {
        // Returns the live dictionary rather than a copy, so changes made by the caller alter the
        // save directly.
        return partySlots;
    }

    public void UpgradeHero (string heroClass, int totalLevel) {
		// Adds totalLevel to the int level with no cap; HeroData's level is not changed.
		heroLevels [heroClass] = heroLevels [heroClass] + totalLevel;
	}

	//	boss
	public bool HasMetThisBoss (string boss) {
		
		// A boss counts as met once any of its four artifacts is unlocked, independent of
		// defeatedBoss; an unknown boss key throws.
		return artifactUnlocks[boss].Contains(true);
	}

	/// <summary>
	/// Records the defeat and saves; artifact flags are kept separately and are not changed here.
	/// </summary>
	public void DefeatBoss (string boss) {
		// boss defeat
		defeatedBoss[boss] = true;
        GameDataManager.Instance.Save();
        Debug.Log("defeat: " + boss);
	}
	
	public bool IsBossDefeated (string boss) {
		return defeatedBoss [boss];
	}

    // 1.1, 1.2, 1.3, 1.4
    public Dictionary<string, List<bool>>  GetAllArtifact () {
        // Returns the live map, keyed by boss, with four flags per boss.
        return artifactUnlocks;
    }

    public List<bool> GetArtifactList(string bossName)
    {
        return artifactUnlocks[bossName];
    }

    public void UnlockArtifact (string bossKey, int artifactIndex) {
        // For the lists that FirstInit builds, artifactIndex must be between 0 and 3; a larger
        // index throws ArgumentOutOfRangeException.
        artifactUnlocks[bossKey][artifactIndex] = true;
        GameDataManager.Instance.Save();
    }

    /// <summary>
    /// Measures the time since lastPauseTime. This method neither moves lastPauseTime nor saves;
    /// ResetOfflineGold clears the gold and restarts the clock.
    /// </summary>
    public void UpdateLastPauseTime () {
        TimeSpan span = System.DateTime.Now.Subtract(lastPauseTime);
        Debug.Log(string.Format("UpdateLastPauseTime: {0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds));
        Debug.Log(string.Format("mins: {0}", span.TotalMinutes));

        // The level is cast to int; both -1 for a missing entry and level 0 fail the > 0 test.
        int goldFactoryLevel = (int)GetUpgradeLevel(GameContants.PartyUpgrade.OfflineGoldBonus.Value);
        if (goldFactoryLevel > 0) {
            // TotalMinutes is truncated toward zero, so 59.9 minutes counts as 59. While the
            // factory is locked, offlineMin and offlineGold keep their previous values.
            offlineMin = (int)span.TotalMinutes;
            offlineGold = GameContants.GetTotalGoldFromOfflineBonus(goldFactoryLevel, (int)offlineMin);

            Debug.Log(string.Format("bonus offline gold: {0}", offlineGold));
        }
    }

    public DateTime GetGoldFactoryTime () {
        return goldFactoryTime;
    }

	public void ResetGoldFactoryTime () {
        goldFactoryTime = DateTime.Now;
    }

    /// <summary>
    /// Restarts the offline clock without clearing offlineGold.
    /// </summary>
    public void ResetLastPauseTime () {
        lastPauseTime = DateTime.Now;
        GameDataManager.Instance.Save();
    }


    public void ResetOfflineGold () {
        offlineGold = 0;
        // Clears the pending offline gold and restarts the clock before saving; offlineMin keeps
        // its last value.
        lastPauseTime = DateTime.Now;
        GameDataManager.Instance.Save();
    }

    public long GetOfflineGold () {
        return offlineGold;
    }

    public long GetOfflineMin () {
        return offlineMin;
    }

    public bool CanGoToNextUniverse(){
        // Universe n checks entry n - 1 of GetBossList, so universe 1 needs the first boss
        // defeated. A universe number of 0, or one beyond the list's length, throws.
        string boss = GameContants.GetBossList()[currentUniverse - 1];
        return defeatedBoss[boss] && currentUniverse < GameContants.Values.MAX_UNIVERSE;
    }


    // apply upgraded has from products
    public void ApplySaveFromPurchase(Product[] products) {
        // Re-applies owned products, and only products with a receipt have any effect. Repeating
        // this is harmless for the branches shown, because unlocking sets flags to true and
        // max-leveling sets fixed levels.
        foreach (Product product in products){
            string productId = product.definition.id;
            if (product.hasReceipt) {
                Debug.Log(product.definition.id);
                // The exact product ids are tested before the "unlock" and "max_level" prefix
                // rules, so an id that matches both is handled by its exact branch.
                if (productId.Equals(PurchaseManager.ProductId.PRODUCT_ID_UNLOCK_ALL_HEROES)) {
                    UnlockAllHero();
                }
                else if (productId.Equals(PurchaseManager.ProductId.PRODUCT_ID_UNLOCK_ALL_PARTY_UPGRADES)) {
                    MaxLevelAllPartyUpgrade();
                }
                else if (productId.Equals(PurchaseManager.ProductId.PRODUCT_ID_UNLOCK_REMOVE_ALL_AD)) {
                    RemoveAd();
                }
                else if (productId.StartsWith("unlock", StringComparison.Ordinal)) {
                    // For prefix ids, GetKeyOfProductID supplies the hero class key used by
                    // IsHeroUnlocked and UnlockHero.
                    string heroClass = PurchaseManager.ProductId.GetKeyOfProductID(productId);

                    // Heroes that are already unlocked are skipped.
                    if (!IsHeroUnlocked(heroClass) && product.hasReceipt) {
                        UnlockHero(heroClass);
                    }
                }
                else if (productId.StartsWith("max_level", StringComparison.Ordinal)) {
                    // The upgrade key comes from the product id and is maxed at no cost; each such
                    // product also triggers a save.
                    string upgradeKey = PurchaseManager.ProductId.GetKeyOfProductID(productId);
                    MaxLevelPartyUpgrade(upgradeKey);
                }
                if (IsAdsEnabled()) {
                    this.SetEnableAds(false);
                }
            }
        }
    }

}
