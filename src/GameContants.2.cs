using System;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;


public static class GameContants
{
    public static readonly int MAIN_MENU_SCENE = 0;
    public static readonly int GAMEPLAY_SCENE = 1;
    public static readonly int LOADING_SCENE = 2;

    public static readonly string MAIN_MENU_SCENE_NAME = "MainMenuScene";
    public static readonly string GAMEPLAY_SCENE_NAME = "GameplayScene";
    public static readonly string LOADING_SCENE_NAME = "LoadingScene";
    
    public static class Values
    {
        public static bool SPEED_MODE = false;
        public static float GAME_SPEED_BONUS = 0.0f;
        public static float EXP_MULTIPLIER_BONUS = 0.0f;
        public static float BONUS_GOLD = 0.0f;

        public static readonly double GAME_VERSION_1_0 = 1;
        public static readonly double GAME_VERSION_2_0 = 2;
        public static readonly double GAME_VERSION_3_0 = 3;
        public static readonly double GAME_VERSION_4_0 = 4;
        public static readonly double GAME_VERSION_5_0 = 5;
        public static readonly double GAME_VERSION_6_0 = 6;
        public static readonly double GAME_VERSION_7_0 = 7;
        public static readonly double GAME_VERSION_8_0 = 8;
        public static readonly double GAME_VERSION_9_0 = 9;
        public static readonly double GAME_VERSION_10_0 = 10;
        public static readonly double GAME_VERSION_11_0 = 11;

        public static readonly int MAX_UNIVERSE = 5;
        public static readonly int MAX_FREE_BUFF = 15;
        public static readonly int MAX_HERO_LEVEL_FROM_FREE_BUFF = 5;
        public static readonly int MAX_GAME_SPEED_FROM_FREE_BUFF = 50;
        public static readonly float EXP_MULTIPLIER_FROM_FREE_BUFF = 50.0f;
        public static readonly int MAX_MIN_FREE_GEM = 5;
        public static readonly int MAX_MIN_FREE_BUFF = 5;
        public static readonly int FREE_BUFF_FLOOR = 5;
        public static readonly int REBIRTH_LEVEL = 10;
        public static readonly float BASE_EXP_MULTIPLIER_PER_REBIRTH_BONUS = 5.0f;
        public static readonly float EXP_MULTIPLIER_PER_REBIRTH_BONUS = 10.0f; // 10%

        public static readonly int MAX_MIN_SHOW_AD = 4;
        
        public static readonly float PANEL_MOVE_UP_TIME = 0.125f;
        public static readonly float PANEL_MOVE_DOWN_TIME = 0.075f;
        
        public static readonly int MAX_HERO_LEVEL = 100;
        public static float NEXT_TURN_DELAY = 0.15f;
        public static readonly float SCREEN_FADE_IN_TIME = 0.75f;
        public static readonly float SCREEN_FADE_OUT_TIME = 1.0f;
        public static readonly float SCREEN_FADE_DELAY_TIME = 1.25f;
        public static readonly float LOADING_SCREEN_DELAY = 1.75f;
        public static readonly float UNIT_MOVE_IN_CASTLE_MIN = 0.4f;
        public static readonly float UNIT_MOVE_IN_CASTLE_MAX = 0.6f;
        public static readonly float UNIT_MOVE_DELAY_IN_CASTLE_MIN = 0.2f;
        public static readonly float UNIT_MOVE_DELAY_IN_CASTLE_MAX = 0.45f;
        /// <summary>
        /// Never assigned, so it stays 0.
        /// </summary>
        public static readonly float UNIT_MOVE_DELAY;
        public static readonly float UNIT_MOVE_TIME = 0.25f;
        public static readonly float UNIT_MOVE_TO_EXIT_TIME = 0.2f;
        public static readonly float HP_REGEN_DELAY = 0.15f;
        public static readonly float NUMBER_TEXT_MOVE_TIME = 0.25f;
        public static readonly float UNIT_MOVE_ATTACK_TIME = 0.125f;

        public static readonly int TOTAL_RUNE_INVENTORY_SLOT = 100;
        public static readonly int RUNE_PRICE = 1000;

        public static readonly float KNIGHT_SHIELD_HEAL_TIME = 0.15f;
        public static readonly float DOUBLE_ATTACK_DELAY_TIME = 0.3f;
        public static readonly float ARROW_SPEED = 0.1f;
        public static readonly float MIN_HIT_RATE = 27.7f;
        public static readonly float BASED_HIT_RATE = 77.7f;
        public static readonly int MIN_GOLD_DROP = 30;
        public static readonly int MAX_GOLD_DROP = 50;
        public static readonly int BASE_EXP_LEVEL_UP = 100;
        public static readonly int BASE_EXP_DROP = 54;
        public static readonly float BASE_EXP_INCREASE = 0.35f;
        public static readonly int ARTIFACT_DROP_RATE = 5;

        public static readonly int FREE_GEM = 10;
        public static readonly int LARGE_GEM = 4400;
        public static readonly int MEDIUM_GEM = 1350;
        public static readonly int SMALL_GEM = 450;
        public static readonly int TINY_GEM = 200;

        public static readonly int LEGENDARY_CHEST_PRICE = 200;
        
        public static readonly int RANDOM_NEW_STATS_PRICE = 50;

        public static readonly int UNLOCK_HERO_TIER_1_GEM_PRICE = 200;
        public static readonly int UNLOCK_HERO_TIER_2_GEM_PRICE = 350;
        public static readonly int UNLOCK_HERO_TIER_3_GEM_PRICE = 450;
        public static readonly int MAX_SKILL_LEVEL = 10;

        public static readonly float BONUS_EXP_PER_REBIRTH = 5.0f;
    }

    /// <summary>
    /// Every getter returns a new instance, so compare Value strings and not references. The same
    /// holds for the key classes below.
    /// </summary>
    public class Tutorial {
        public string Value { get; set; }
        private Tutorial(string value) {
            this.Value = value;
        }

        public static Tutorial MerchantMeetsKnight {
            get {
                return new Tutorial("MERCHANT_MEETS_KNIGHT");
            }
        }

        public static Tutorial FirstFight {
            get {
                return new Tutorial("FIRST_FIGHT");
            }
        }

        public static Tutorial UpgradeHero {
            get {
                return new Tutorial("UPGRADE_HERO");
            }
        }

        public static Tutorial CollectMinGoldForUnlockPartyUpgrade {
            get {
                return new Tutorial("COLLECT_MIN_GOLD_FOR_UNLOCK_PARTY_UPGRADE");
            }
        }

        public static Tutorial IntroducePartyUpgrade {
            get {
                return new Tutorial("INTRODUCE_PARTY_UPGRADE");
            }
        }

        public static Tutorial UnlockHero {
            get {
                return new Tutorial("UNLOCK_HERO");
            }
        }
    }

    public class TutorialEvent {
        public string Value { get; set; }
        private TutorialEvent(string value) {
            this.Value = value;
        }

        public static TutorialEvent TapKnight {
            get {
                return new TutorialEvent("TAP_KNIGHT");
            }
        }

        public static TutorialEvent TapHire {
            get {
                return new TutorialEvent("TAP_HIRE");
            }
        }

        public static TutorialEvent TapPortal {
            get {
                return new TutorialEvent("TAP_PORTAL");
            }
        }

        public static TutorialEvent TapMerchant {
            get {
                return new TutorialEvent("TAP_MERCHANT");
            }
        }

        public static TutorialEvent TapUpgradeHero {
            get {
                return new TutorialEvent("TAP_UPGRADE_HERO");
            }
        }

        public static TutorialEvent TapLevelUp {
            get {
                return new TutorialEvent("TAP_LEVEL_UP");
            }
        }
    }

    public class BGMNames {
        public string Value { get; set; }
        private BGMNames(string value) {
            this.Value = value;
        }

        public static BGMNames BGM_HOME {
            get {
                return new BGMNames("BGM_HOME");
            }
        }

        public static BGMNames BGM_GAME_OVER {
            get {
                return new BGMNames("BGM_GAME_OVER");
            }
        }

        public static BGMNames BGM_MINI_BOSS {
            get {
                return new BGMNames("BGM_MINI_BOSS");
            }
        }

        public static BGMNames BGM_BOSS {
            get {
                return new BGMNames("BGM_BOSS");
            }
        }

        public static BGMNames BGM_DUN_1_19 {
            get {
                return new BGMNames("BGM_DUN_1_19");
            }
        }
        public static BGMNames BGM_DUN_20_39 {
            get {
                return new BGMNames("BGM_DUN_20_39");
            }
        }
        public static BGMNames BGM_DUN_40_59 {
            get {
                return new BGMNames("BGM_DUN_40_59");
            }
        }
        public static BGMNames BGM_DUN_60_79 {
            get {
                return new BGMNames("BGM_DUN_60_79");
            }
        }
        public static BGMNames BGM_DUN_80_99 {
            get {
                return new BGMNames("BGM_DUN_80_99");
            }
        }
    }

    public class DamageType {
        public string Value { get; set; }
        private DamageType(string value) {
            this.Value = value;
        }

        public static DamageType Physical {
            get {
                return new DamageType("PHYSICAL");
            }
        }

        public static DamageType Magical {
            get {
                return new DamageType("MAGICAL");
            }
        }
    }

    public class HeroClass {
        public string Value { get; set; }
        private HeroClass(string value) {
            this.Value = value;
        }

        public static HeroClass None {
            get {
                return new HeroClass("NONE");
            }
        }

        public static HeroClass Knight {
            get {
                return new HeroClass("KNIGHT");
            }
        }

        public static HeroClass Thief {
            get {
                return new HeroClass("THIEF");
            }
        }

        public static HeroClass Priest {
            get {
                return new HeroClass("PRIEST");
            }
        }

        public static HeroClass Archer {
            get {
                return new HeroClass("ARCHER");
            }
        }

        public static HeroClass Wizard {
            get {
                return new HeroClass("WIZARD");
            }
        }

        public static HeroClass Barbarian {
            get {
                return new HeroClass("BARBARIAN");
            }
        }

        public static HeroClass Druid {
            get {
                return new HeroClass("DRUID");
            }
        }

        /// <summary>
        /// This value is mixed-case, unlike the other class keys, and it is not in heroClasses.
        /// </summary>
        public static HeroClass DruidProtector {
            get {
                return new HeroClass("DruidProtector");
            }
        }
        
        public static HeroClass Paladin {
            get {
                return new HeroClass("PALADIN");
            }
        }

        public static HeroClass Templar {
            get {
                return new HeroClass("TEMPLAR");
            }
        }

        public static HeroClass Necromancer {
            get {
                return new HeroClass("NECROMANCER");
            }
        }
    }

    public class MonsterType {
        public string Value { get; set; }
        private MonsterType(string value) {
            this.Value = value;
        }

        public static MonsterType MeleeWeak {
            get {
                return new MonsterType("MeleeWeak");
            }
        }

        public static MonsterType MeleeStrong {
            get {
                return new MonsterType("MeleeStrong");
            }
        }

        public static MonsterType RangeWeak {
            get {
                return new MonsterType("RangeWeak");
            }
        }

        public static MonsterType RangeStrong {
            get {
                return new MonsterType("RangeStrong");
            }
        }

        public static MonsterType MiniMeleeBoss {
            get {
                return new MonsterType("MiniMeleeBoss");
            }
        }

        public static MonsterType MiniRangeBoss {
            get {
                return new MonsterType("MiniRangeBoss");
            }
        }

        public static MonsterType MeleeBoss {
            get {
                return new MonsterType("MeleeBoss");
            }
        }

        public static MonsterType RangeBoss {
            get {
                return new MonsterType("RangeBoss");
            }
        }
    }

    public class EquipmentSubType {
        public string Value { get; set; }
        private EquipmentSubType(string value) {
            this.Value = value;
        }

        public static EquipmentSubType Sword {
            get {
                return new EquipmentSubType("Sword");
            }
        }

        public static EquipmentSubType Dagger {
            get {
                return new EquipmentSubType("Dagger");
            }
        }

        public static EquipmentSubType Bow {
            get {
                return new EquipmentSubType("Bow");
            }
        }

        public static EquipmentSubType Staff {
            get {
                return new EquipmentSubType("Staff");
            }
        }

        public static EquipmentSubType Axe {
            get {
                return new EquipmentSubType("Axe");
            }
        }

        public static EquipmentSubType Mace {
            get {
                return new EquipmentSubType("Mace");
            }
        }

        public static EquipmentSubType Spear {
            get {
                return new EquipmentSubType("Spear");
            }
        }

        public static EquipmentSubType Ring {
            get {
                return new EquipmentSubType("Ring");
            }
        }
    }

    public class RingKey {
        public string Value { get; set; }
        private RingKey(string value) {
            this.Value = value;
        }

        public static RingKey RingDmg {
            get {
                return new RingKey("RingDmg");
            }
        }

        public static RingKey RingHp {
            get {
                return new RingKey("RingHp");
            }
        }

        public static RingKey RingCrit {
            get {
                return new RingKey("RingCrit");
            }
        }

        public static RingKey RingLifeSteal {
            get {
                return new RingKey("RingLifeSteal");
            }
        }

        public static RingKey RingDamageReduction {
            get {
                return new RingKey("RingDamageReduction");
            }
        }

        public static RingKey RingEvasion {
            get {
                return new RingKey("RingEvasion");
            }
        }

        public static RingKey RingGold {
            get {
                return new RingKey("RingGold");
            }
        }

        public static RingKey RingExpMultiplier {
            get {
                return new RingKey("RingExpMultiplier");
            }
        }
    }

    public class EquipmentType {
        public string Value { get; set; }
        private EquipmentType(string value) {
            this.Value = value;
        }

        public static EquipmentType Weapon {
            get {
                return new EquipmentType("Weapon");
            }
        }

        public static EquipmentType RingFirst {
            get {
                return new EquipmentType("RingFirst");
            }
        }

        public static EquipmentType RingSecond {
            get {
                return new EquipmentType("RingSecond");
            }
        }
    }

    public class EquipmentRank {
        public string Value { get; set; }
        private EquipmentRank(string value) {
            this.Value = value;
        }

        public static EquipmentRank Normal {
            get {
                return new EquipmentRank("Normal");
            }
        }

        public static EquipmentRank Enchanted {
            get {
                return new EquipmentRank("Enchanted");
            }
        }

        public static EquipmentRank Legendary {
            get {
                return new EquipmentRank("Legendary");
            }
        }
    }

    public class EquipmentBonus {
        public string Value { get; set; }
        private EquipmentBonus(string value) {
            this.Value = value;
        }

        public static EquipmentBonus AttackDamage {
            get {
                return new EquipmentBonus("AttackDamage");
            }
        }

        public static EquipmentBonus CriticalChance {
            get {
                return new EquipmentBonus("CriticalChance");
            }
        }

        public static EquipmentBonus CriticalDamage {
            get {
                return new EquipmentBonus("CriticalDamage");
            }
        }

        public static EquipmentBonus LifeSteal {
            get {
                return new EquipmentBonus("LifeSteal");
            }
        }

        public static EquipmentBonus MaxHealth {
            get {
                return new EquipmentBonus("MaxHealth");
            }
        }

        public static EquipmentBonus HealthRegen {
            get {
                return new EquipmentBonus("HealthRegen");
            }
        }

        public static EquipmentBonus Evasion {
            get {
                return new EquipmentBonus("Evasion");
            }
        }

        public static EquipmentBonus DamageReduction {
            get {
                return new EquipmentBonus("DamageReduction");
            }
        }

        public static EquipmentBonus BonusGold {
            get {
                return new EquipmentBonus("BonusGold");
            }
        }

        public static EquipmentBonus ExpMultiplierBonus {
            get {
                return new EquipmentBonus("ExpMultiplierBonus");
            }
        }

        public static EquipmentBonus GameSpeed {
            get {
                return new EquipmentBonus("GameSpeed");
            }
        }
    }

    public class Boss {
        public string Value { get; set; }
        private Boss(string value) {
            this.Value = value;
        }

        public static Boss Level100 {
            get {
                return new Boss("LEVEL_100");
            }
        }

        public static Boss Level200 {
            get {
                return new Boss("LEVEL_200");
            }
        }

        public static Boss Level300 {
            get {
                return new Boss("LEVEL_300");
            }
        }

        public static Boss Level400 {
            get {
                return new Boss("LEVEL_400");
            }
        }

        public static Boss Level500 {
            get {
                return new Boss("LEVEL_500");
            }
        }

        public static Boss Level600 {
            get {
                return new Boss("LEVEL_600");
            }
        }

        public static Boss Level700 {
            get {
                return new Boss("LEVEL_700");
            }
        }

        public static Boss Level800 {
            get {
                return new Boss("LEVEL_800");
            }
        }

        public static Boss Level900 {
            get {
                return new Boss("LEVEL_900");
            }
        }

        public static Boss Level1000 {
            get {
                return new Boss("LEVEL_1000");
            }
        }
    }

    public class MasteryUpgrade {
        public string Value { get; set; }
        private MasteryUpgrade(string value) {
            this.Value = value;
        }

        public static MasteryUpgrade PhysicalDamage {
            get {
                return new MasteryUpgrade("PHYSICAL_DAMAGE");
            }
        }

        public static MasteryUpgrade MagicalDamage {
            get {
                return new MasteryUpgrade("MAGICAL_DAMAGE");
            }
        }

        public static MasteryUpgrade MaxHp {
            get {
                return new MasteryUpgrade("MAX_HP");
            }
        }

        public static MasteryUpgrade HpRegen {
            get {
                return new MasteryUpgrade("HP_REGEN");
            }
        }

        public static MasteryUpgrade CriticalChance {
            get {
                return new MasteryUpgrade("CRITICAL_CHANCE");
            }
        }

        public static MasteryUpgrade CriticalDamage {
            get {
                return new MasteryUpgrade("CRITICAL_DAMAGE");
            }
        }

        public static MasteryUpgrade DamageReduction {
            get {
                return new MasteryUpgrade("DAMAGE_REDUCTION");
            }
        }

        public static MasteryUpgrade Evasion {
            get {
                return new MasteryUpgrade("EVASION");
            }
        }
    }

    public class PartyUpgrade {
        public string Value { get; set; }
        private PartyUpgrade(string value) {
            this.Value = value;
        }

        public static PartyUpgrade ReloadButtonUpgrade {
            get {
                return new PartyUpgrade("RELOAD_BUTTON");
            }
        }

        public static PartyUpgrade HeroPool {
            get {
                return new PartyUpgrade("HERO_POOL");
            }
        }

        public static PartyUpgrade ExpMultiplierBonus {
            get {
                return new PartyUpgrade("EXP_MULTIPLIER_BONUS");
            }
        }

        public static PartyUpgrade GoldBonus {
            get {
                return new PartyUpgrade("GOLD_BONUS");
            }
        }

        public static PartyUpgrade CostReductionBonus {
            get {
                return new PartyUpgrade("COST_REDUCTION_BONUS");
            }
        }

        public static PartyUpgrade OfflineGoldBonus {
            get {
                return new PartyUpgrade("OFFLINE_GOLD_BONUS");
            }
        }

        public static PartyUpgrade GameSpeed {
            get {
                return new PartyUpgrade("GAME_SPEED");
            }
        }

        public static PartyUpgrade HireAll {
            get {
                return new PartyUpgrade("HIRE_ALL");
            }
        }

        public static PartyUpgrade SaveEquipment {
            get {
                return new PartyUpgrade("SAVE_EQUIPMENT");
            }
        }

        public static PartyUpgrade AutoRestart {
            get {
                return new PartyUpgrade("AUTO_RESTART");
            }
        }

        public static PartyUpgrade ConvertGoldToGem {
            get {
                return new PartyUpgrade("CONVERT_GOLD_TO_GEM");
            }
        }
    }

    public class GemPack {
        public string Value { get; set; }
        private GemPack(string value) {
            this.Value = value;
        }

        public static GemPack Large {
            get {
                return new GemPack("GEM_PACK_LARGE");
            }
        }

        public static GemPack Medium {
            get {
                return new GemPack("GEM_PACK_MEDIUM");
            }
        }

        public static GemPack Small {
            get {
                return new GemPack("GEM_PACK_SMALL");
            }
        }

        public static GemPack Tiny {
            get {
                return new GemPack("GEM_PACK_TINY");
            }
        }
    }

    /// <summary>
    /// The numbering differs from the int scene constants above, so the two are not
    /// interchangeable.
    /// </summary>
    public enum GAME_SCENE {
        LOADING_SCENE = 0,
        MAIN_MENU_SCENE = 1,
        GAMEPLAY_SCENE = 2
    }

    public enum LOADING_SCREEN_TYPE {
        TO_GAMEPLAY = 0,
        TO_MAIN_MENU = 1,
    }

    static LocalizedString attackDamageString = "hero_stats_damage";
    static LocalizedString healthString = "hero_stats_health";
    static LocalizedString healthRegenString = "hero_stats_health_regen";
    static LocalizedString criticalString = "hero_stats_critical";
    static LocalizedString criticalDamageString = "hero_stats_critical_damage";
    static LocalizedString lifeStealString = "hero_stats_life_steal";
    static LocalizedString evasionString = "hero_stats_evasion";
    static LocalizedString damageReductionString = "hero_stats_damage_reduction";
    static LocalizedString goldString = "hero_stats_gold_bonus";
    static LocalizedString gameSpeedString = "hero_stats_game_speed_bonus";
    static LocalizedString expMultiplierString = "hero_stats_exp_multiplier";

    static Dictionary<string, float> expMultiplierOfEachHero = new Dictionary<string, float>();
    
    static readonly List<string> tutorialList = new List<string>() {
        Tutorial.MerchantMeetsKnight.Value,
        Tutorial.FirstFight.Value,
        Tutorial.UpgradeHero.Value,
        Tutorial.CollectMinGoldForUnlockPartyUpgrade.Value,
        Tutorial.IntroducePartyUpgrade.Value,
        Tutorial.UnlockHero.Value
    };

    /// <summary>
    /// Only versions 1 and 2 are listed, even though more version constants exist.
    /// </summary>
    public static readonly List<double> GAME_VERSIONS = new List<double>() {
        Values.GAME_VERSION_1_0,
        Values.GAME_VERSION_2_0
    };

    static readonly List<string> heroClasses = new List<string>() {
        HeroClass.Knight.Value,
        HeroClass.Thief.Value,
        HeroClass.Priest.Value,
        HeroClass.Archer.Value,
        HeroClass.Wizard.Value,
        HeroClass.Barbarian.Value,
        HeroClass.Druid.Value,
        HeroClass.Paladin.Value,
        HeroClass.Templar.Value,
        HeroClass.Necromancer.Value
    };

    /// <summary>
    /// The indices are 1-based and follow a different order from equipmentBonuses. GameSpeed has no
    /// entry.
    /// </summary>
    static readonly Dictionary<string, int> EquipmentBonusIndices = new Dictionary<string, int>() {
        {EquipmentBonus.AttackDamage.Value, 1},
        {EquipmentBonus.MaxHealth.Value, 2},
        {EquipmentBonus.HealthRegen.Value, 3},
        {EquipmentBonus.CriticalChance.Value, 4},
        {EquipmentBonus.CriticalDamage.Value, 5},
        {EquipmentBonus.LifeSteal.Value, 6},
        {EquipmentBonus.Evasion.Value, 7},
        {EquipmentBonus.DamageReduction.Value, 8},
        {EquipmentBonus.BonusGold.Value, 9},
        {EquipmentBonus.ExpMultiplierBonus.Value, 10}
    };

    static readonly List<string> equipmentBonuses = new List<string>() {
        EquipmentBonus.AttackDamage.Value,
        EquipmentBonus.CriticalChance.Value,
        EquipmentBonus.CriticalDamage.Value,
        EquipmentBonus.LifeSteal.Value,
        EquipmentBonus.MaxHealth.Value,
        EquipmentBonus.HealthRegen.Value,
        EquipmentBonus.Evasion.Value,
        EquipmentBonus.DamageReduction.Value,
        EquipmentBonus.BonusGold.Value,
        EquipmentBonus.ExpMultiplierBonus.Value
    };

    static readonly List<string> bosses = new List<string>() {
        Boss.Level100.Value,
        Boss.Level200.Value,
        Boss.Level300.Value,
        Boss.Level400.Value,
        Boss.Level500.Value,
        Boss.Level600.Value,
        Boss.Level700.Value,
        Boss.Level800.Value,
        Boss.Level900.Value,
        Boss.Level1000.Value,
    };
    
    static readonly Dictionary<string, int> MAX_PARTY_UPGRADE_LEVEL = new Dictionary<string, int>() {
        { PartyUpgrade.ReloadButtonUpgrade.Value, 1},
        { PartyUpgrade.HeroPool.Value, 5 },
        { PartyUpgrade.ExpMultiplierBonus.Value, 10 },
        { PartyUpgrade.GoldBonus.Value, 10 },
        { PartyUpgrade.CostReductionBonus.Value, 10 },
        { PartyUpgrade.OfflineGoldBonus.Value, 10 },
        { PartyUpgrade.GameSpeed.Value, 10 },
        { PartyUpgrade.HireAll.Value, 1 },
        { PartyUpgrade.SaveEquipment.Value, 1},
        { PartyUpgrade.AutoRestart.Value, 1},
        { PartyUpgrade.ConvertGoldToGem.Value, 1}
    };

    /// <summary>
    /// long.MaxValue means these three upgrades are effectively uncapped.
    /// </summary>
    static readonly Dictionary<string, long> MAX_MASTERY_UPGRADE_LEVEL = new Dictionary<string, long> {
        { MasteryUpgrade.PhysicalDamage.Value, long.MaxValue},
        { MasteryUpgrade.MagicalDamage.Value, long.MaxValue},
        { MasteryUpgrade.MaxHp.Value , long.MaxValue},
        { MasteryUpgrade.HpRegen.Value , 100},
        { MasteryUpgrade.CriticalChance.Value , 20},
        { MasteryUpgrade.CriticalDamage.Value , 50},
        { MasteryUpgrade.DamageReduction.Value , 20},
        { MasteryUpgrade.Evasion.Value , 20},
    };
    
    static string NAME_RUNE_DMG = "RUNE_DMG";
    static string NAME_RUNE_HP = "RUNE_HP";
    static string NAME_RUNE_CRIT = "RUNE_CRIT";
    static string NAME_RUNE_CRIT_DMG = "RUNE_CRIT_DMG";
    static string NAME_RUNE_EVA = "RUNE_EVA";
    static string NAME_RUNE_EXP = "RUNE_EXP";
    static string NAME_RUNE_GOLD = "RUNE_GOLD";
    static string NAME_RUNE_HP_REG = "RUNE_HP_REG";
    static string NAME_RUNE_DMG_RED = "RUNE_DMG_RED";
    static string NAME_RUNE_NONE = "RUNE_NONE";
    
    public enum RUNE_TYPE {
        DMG,
        HP,
        CRIT,
        CRIT_DMG,
        EVA,
        EXP,
        GOLD,
        HP_REG,
        DMG_RED,
        NONE
    }

    /// <summary>
    /// Together with RUNE_ENUM, this must stay a one-to-one pair, so any added rune needs an entry
    /// in both.
    /// </summary>
    public static readonly Dictionary<RUNE_TYPE, String> RUNE_NAME = new Dictionary<RUNE_TYPE, String>() {
        { RUNE_TYPE.DMG, NAME_RUNE_DMG},
        { RUNE_TYPE.CRIT, NAME_RUNE_CRIT},
        { RUNE_TYPE.CRIT_DMG, NAME_RUNE_CRIT_DMG},
        { RUNE_TYPE.HP, NAME_RUNE_HP},
        { RUNE_TYPE.HP_REG, NAME_RUNE_HP_REG},
        { RUNE_TYPE.DMG_RED, NAME_RUNE_DMG_RED},
        { RUNE_TYPE.EVA, NAME_RUNE_EVA},
        { RUNE_TYPE.EXP, NAME_RUNE_EXP},
        { RUNE_TYPE.GOLD, NAME_RUNE_GOLD},
        { RUNE_TYPE.NONE, NAME_RUNE_NONE}
    };

    public static readonly Dictionary<string, RUNE_TYPE> RUNE_ENUM = new Dictionary<string, RUNE_TYPE>() {
        { NAME_RUNE_DMG, RUNE_TYPE.DMG},
        { NAME_RUNE_CRIT, RUNE_TYPE.CRIT},
        { NAME_RUNE_CRIT_DMG, RUNE_TYPE.CRIT_DMG},
        { NAME_RUNE_HP, RUNE_TYPE.HP},
        { NAME_RUNE_HP_REG, RUNE_TYPE.HP_REG},
        { NAME_RUNE_DMG_RED, RUNE_TYPE.DMG_RED},
        { NAME_RUNE_EVA, RUNE_TYPE.EVA},
        { NAME_RUNE_EXP, RUNE_TYPE.EXP},
        { NAME_RUNE_GOLD, RUNE_TYPE.GOLD},
        { NAME_RUNE_NONE, RUNE_TYPE.NONE}
    };

    /// <summary>
    /// Throws KeyNotFoundException for names that are not in RUNE_ENUM.
    /// </summary>
    public static RUNE_TYPE GetRuneTypeEnum(string runeType) {
        return RUNE_ENUM[runeType];
    }

    public static string GetRuneTypeString(RUNE_TYPE runeType) {
        return RUNE_NAME[runeType];
    }

    /// <summary>
    /// Each of the ten rune names, NONE included, has an equal chance.
    /// </summary>
    public static RUNE_TYPE GetRandomRuneType() {
        List<string> runeTypes = new List<string>(RUNE_ENUM.Keys);
        string runeType = runeTypes[UnityEngine.Random.Range(0, runeTypes.Count)];
        return RUNE_ENUM[runeType];
    }
    
    public static List<double> expTable = new List<double>();
    public static List<int> runePrices = new List<int>();
    static List<long> upgradeHeroPrices = new List<long>();
    static List<int> skillLearningTime = new List<int>();
    static Dictionary<int, List<int>> hirePrices = new Dictionary<int, List<int>>();
    
    /// <summary>
    /// Fills the price and time tables by appending. Calling it twice would append duplicates and
    /// shift every index, so it must run only once.
    /// </summary>
    public static void Init() {
        // Levels 1 to 20 grow logarithmically. Level 1 gives log(1)=0, so the price is 30, and
        // level 20 gives about 30 + 61.4 = 91.
        for (int i = 1; i <= 20; i++) {
            upgradeHeroPrices.Add((long) (30.0f + Math.Log(i, 1.05)));
        }

        // From level 21 on, each entry is the previous one times i^0.05, so it depends on the
        // previous entry already existing. The list ends with MAX_HERO_LEVEL entries, at indices 0
        // to 99.
        for (int i = 21; i <= GameContants.Values.MAX_HERO_LEVEL; i++) {
            long currentPrice = upgradeHeroPrices[upgradeHeroPrices.Count-1];
            upgradeHeroPrices.Add((long) (currentPrice * Math.Pow(i, 0.05)));
        }

        // skillLearningTime index 0 holds level 1, at 20 units. Index 9 holds level 10, at 2000.
        for (int i = 1; i <= GameContants.Values.MAX_SKILL_LEVEL; i++) {
            skillLearningTime.Add((int) (20 * Math.Pow(i, 2)));
        }
    }

    public static int GetTutorialIndex(string tutorialName) {
        return tutorialList.IndexOf(tutorialName);
    }

    public static List<string> GetAllHeroClass() {
        return heroClasses;
    }

    public static int GetHeroIndex(string heroClass) {
        return heroClasses.IndexOf(heroClass);
    }

    public static List<string> GetBossList() {
        return bosses;
    }

    public static int GetBossIndex(string bossName) {
        return bosses.IndexOf(bossName);
    }

    /// <summary>
    /// Tier 3 is the fallback, but GetHeroTierLevel only returns 1 to 3.
    /// </summary>
    public static int GetUnlockHeroGemPrice(string heroClass) {
        int heroLevel = GetHeroTierLevel(heroClass);
        if (heroLevel == 1) {
            return Values.UNLOCK_HERO_TIER_1_GEM_PRICE;
        } else if (heroLevel == 2) {
            return Values.UNLOCK_HERO_TIER_2_GEM_PRICE;
        }
        return Values.UNLOCK_HERO_TIER_3_GEM_PRICE;
    }

    /// <summary>
    /// Shrinks a time constant by the current speed bonus. Example: 0.25 with a bonus of 0.5 gives
    /// 0.25 / 1.5, about 0.167. A bonus of -1 would divide by zero.
    /// </summary>
    public static float GetValueConstant(float constant) {
        return (float) (constant / (1+Values.GAME_SPEED_BONUS*1));
    }

    /// <summary>
    /// The party-upgrade value is replaced, not added to, when the free exp buff is active. The
    /// bonus then becomes 0.5 regardless of upgrade level.
    /// </summary>
    public static void UpdateExpMultiplierBonus(List<Hero> heroes) {
        Values.EXP_MULTIPLIER_BONUS = 0.0f;

        int expMultiplierBonusLevel = (int) GameDataManager.Instance.GetNewSavedGame().GetUpgradeLevel(PartyUpgrade.ExpMultiplierBonus.Value);
        Values.EXP_MULTIPLIER_BONUS = (float) GetExpMultiplierBonusValue(expMultiplierBonusLevel);
        if (GameDataManager.Instance.GetNewSavedGame().IsFreeExpBuffAvailable()) {
            Values.EXP_MULTIPLIER_BONUS = Values.EXP_MULTIPLIER_FROM_FREE_BUFF / 100.0f;
        }

        // A new dictionary is built on every call, so classes that are not in heroes are gone
        // afterwards. Duplicate classes have their per-hero bonuses summed.
        expMultiplierOfEachHero = new Dictionary<string, float>();
        foreach (Hero hero in heroes) {
            string heroClass = hero.heroClass;
            if (expMultiplierOfEachHero.ContainsKey(hero.heroClass)) {
                expMultiplierOfEachHero[heroClass] += hero.currentStats.expMultiplierBonus.Max;
            } else {
                expMultiplierOfEachHero[heroClass] = hero.currentStats.expMultiplierBonus.Max;
            }
        }

        foreach (KeyValuePair<string, float> entry in expMultiplierOfEachHero) {
            Debug.Log(string.Format("hero: {0}, exp mul: {1}", entry.Key, entry.Value));
        }
        Debug.Log("totalExpMultiplier: " + Values.EXP_MULTIPLIER_BONUS);
    }

    /// <summary>
    /// The stored values are percents, so 25 becomes 0.25. This throws for a class that was not
    /// present in the last UpdateExpMultiplierBonus call.
    /// </summary>
    public static float GetExpMultiplierOfEachClass(string heroClass) {
        return expMultiplierOfEachHero[heroClass] / 100.0f;
    }

    /// <summary>
    /// Combines the upgrade level (0.35 per level) with hero stats given in percent. Example: level
    /// 2 plus 30% gives 0.7 + 0.3 = 1.0. The free buff adds 0.5 on top.
    /// </summary>
    public static void UpdateGameSpeedBonus(float gameSpeedFromHeroStats) {
        Values.GAME_SPEED_BONUS = 0.0f;

        int gameSpeedLevel = (int) GameDataManager.Instance.GetNewSavedGame().GetUpgradeLevel(PartyUpgrade.GameSpeed.Value);
        Values.GAME_SPEED_BONUS = (float) GetGameSpeedValue(gameSpeedLevel) + (gameSpeedFromHeroStats/100.0f);
        if (GameDataManager.Instance.GetNewSavedGame().IsFreeGameSpeedBuffAvailable()) {
            Values.GAME_SPEED_BONUS += Values.MAX_GAME_SPEED_FROM_FREE_BUFF / 100.0f;
        }
        Debug.Log("totalGameSpeed: " + Values.GAME_SPEED_BONUS);
    }

    /// <summary>
    /// Removes the 0.5 free-buff share and adds it back only if a free buff is still available.
    /// This assumes the share was included before the call.
    /// </summary>
    public static void UpdateGameSpeedExpiredFromFreeBuff() {
        Values.GAME_SPEED_BONUS -= Values.MAX_GAME_SPEED_FROM_FREE_BUFF / 100.0f;
        if (GameDataManager.Instance.GetNewSavedGame().IsFreeBuffAvailable()) {
            Values.GAME_SPEED_BONUS += Values.MAX_GAME_SPEED_FROM_FREE_BUFF / 100.0f;
        }
    }

    /// <summary>
    /// The bonusGold argument is added as-is, so it is a fraction and not a percent. Example: level
    /// 4 plus 0.1 gives 1.1.
    /// </summary>
    public static void UpdateBonusGold(float bonusGold) {
        Values.BONUS_GOLD = 0.0f;
        
        int goldBonusLevel = (int) GameDataManager.Instance.GetNewSavedGame().GetUpgradeLevel(PartyUpgrade.GoldBonus.Value);
        Values.BONUS_GOLD = (float) GetGoldBonusValue(goldBonusLevel) + bonusGold;
        
        Debug.Log("bonus gold:" + Values.BONUS_GOLD);
    }

    /**
     * Base Price
     */
    public static int GetMinGoldForUnlockPartyUpgradeTutorial() {
        return 150;
    }

    public static int GetWarpPrice(int floor) {
        return floor-1;
    }

    /// <summary>
    /// The base price rises by 15 every 10 floors. Each reload adds half the base. Example: floor
    /// 25 with 2 reloads gives base 45 plus 45, for 90.
    /// </summary>
    public static int GetReloadPrice(int reloadCount, int floor) {
        int basePrice = 15 * (floor/10 +1);
        int floorFactor = (int) (0.5 * reloadCount * basePrice);
        return basePrice + floorFactor;
    }

    /// <summary>
    /// Cubic growth, rounded up. Level 2 gives 56 and level 10 gives 7000.
    /// </summary>
    public static int GetMasteryPointForUpgradeSkill(int skillLevel) {
        return (int) Math.Ceiling(7 * Math.Pow(skillLevel, 3));
    }

    /// <summary>
    /// Indexes the table directly, so skillLevel 0 returns the level-1 time, and skillLevel of
    /// MAX_SKILL_LEVEL or more throws. This needs Init to have run.
    /// </summary>
    public static int GetLearningSkillTime(int skillLevel) {
        return skillLearningTime[skillLevel];
    }

    /// <summary>
    /// Subtracts a flat amount and then a percentage of the original price, not of the already
    /// reduced price. Example: 1000 at level 2 gives 1000 - 7 - 90 = 903. The result is clamped to
    /// 0 and never goes negative.
    /// </summary>
    private static long GetReductionPrice(long originalPrice) {
        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
        int costReductionBonusLevel = (int) savedGame.GetUpgradeLevel(PartyUpgrade.CostReductionBonus.Value);
        double costReductionBonus = GetCostRecudtionValue(costReductionBonusLevel);
        long bonus = GetFlatCostRecudtionValue(costReductionBonusLevel);
        long flatRecudtion = originalPrice - bonus;

        // The percentage is taken from originalPrice on purpose, so the flat and percentage
        // reductions stack additively.
        long tmpPrice = flatRecudtion - (long)(originalPrice*costReductionBonus);
        if (tmpPrice < 0) {
            tmpPrice = 0;
        }
        // A zero price is possible at high reduction levels or on small base prices.
        return tmpPrice;
    }

    /// <summary>
    /// The Knight is always free and skips cost reduction. Example: tier 2 at level 4 gives 10 * 2
    /// * ceil(8/5) = 40, before reduction.
    /// </summary>
    public static long GetHirePrice(string heroClass, int level) {
        if (heroClass == HeroClass.Knight.Value) {
            return 0;
        }

        int factor = GetHeroTierLevel(heroClass);
        long originalPrice = (long) (10 * factor * Math.Ceiling(Math.Pow(level, 1.5f) / 5));
        return GetReductionPrice(originalPrice);
    }

    public static long GetHeroUpgradePrice(int level) {
        // Level 4 gives 18 * 8 = 144, before cost reduction.
        long originalPrice = (long) (18* Math.Pow(level, 1.5f));
        return GetReductionPrice(originalPrice);
    }

    /// <summary>
    /// Any class not listed here, including unknown strings, counts as tier 1. A null heroClass
    /// throws.
    /// </summary>
    public static int GetHeroTierLevel(string heroClass) {
        int factor = 1;
        if (heroClass.Equals(HeroClass.Barbarian.Value) || 
            heroClass.Equals(HeroClass.Druid.Value) || 
            heroClass.Equals(HeroClass.Paladin.Value)) {
            factor = 2;
        }

        if (heroClass.Equals(HeroClass.Templar.Value) ||
            heroClass.Equals(HeroClass.Necromancer.Value)) {
            factor = 3;
        }

        return factor;
    }
    
    /// <summary>
    /// Random.Range with int arguments excludes the max, so the base gold is 30 to 49. It scales
    /// with the fourth root of both floor and universe.
    /// </summary>
    public static int GetGoldDrop(int floor) {
        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
        int goldBonusLevel = (int) savedGame.GetUpgradeLevel(PartyUpgrade.GoldBonus.Value);

        int randomGold = UnityEngine.Random.Range(Values.MIN_GOLD_DROP, Values.MAX_GOLD_DROP);

        // Example: base 40 on floor 16 in universe 1 gives 40 * 2 * 1 = 80.
        int goldDrop = (int) (Math.Floor(randomGold * Math.Pow(floor, 0.25f) * Math.Pow(savedGame.currentUniverse, 0.25f)));
        // Bonus gold is credited to the save as a side effect. It is not part of the returned
        // value.
        int bonusGold = (int) Math.Floor(goldDrop*Values.BONUS_GOLD);
        savedGame.ModifyBonusGold(bonusGold);
        return goldDrop;
    }

    /// <summary>
    /// Each universe above 1 adds 35% of the base drop. Example: base 54 in universe 3 gives 54 +
    /// (long)(54 * 0.35 * 2) = 91.
    /// </summary>
    public static long GetExpDrop(int monsterLevel) {
        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
        int currentUniverse = savedGame.currentUniverse;

        long expDrop = (long) Math.Floor(Values.BASE_EXP_DROP * Math.Pow(monsterLevel, 0.15f));
        if (currentUniverse > 1) {
            expDrop += (long) (expDrop * Values.BASE_EXP_INCREASE * (currentUniverse-1));
        }

        return expDrop;
    }

    /// <summary>
    /// Every tenth level uses a steeper exponent, so level 10 costs far more than level 9 or 11.
    /// Example: level 9 gives about 2417, and level 10 gives about 4466.
    /// </summary>
    public static long GetExpForLevelUp(int level) {
        float factorBase = level % 10 == 0? 1.65f : 1.45f;
        return (long) Math.Floor(Values.BASE_EXP_LEVEL_UP * Math.Pow(level, factorBase));
    }

    /// <summary>
    /// Level 10 gives 5 and level 20 gives 15. Levels below 10 give a negative factor, so the
    /// result is -5.
    /// </summary>
    public static float GetExpMultiplierBonusForRebirth(int level) {
        int factor = (level/Values.REBIRTH_LEVEL)-1;
        return Values.BASE_EXP_MULTIPLIER_PER_REBIRTH_BONUS + (factor * Values.EXP_MULTIPLIER_PER_REBIRTH_BONUS);
    }

    /// <summary>
    /// Returns -1 below REBIRTH_LEVEL.
    /// </summary>
    public static long GetExpMultiplierBonusForRebirthCount(int level) {
        return (level/Values.REBIRTH_LEVEL)-1;
    }

    /// <summary>
    /// Returns -1 when nothing drops or every artifact is already unlocked. isFirstDrop forces a
    /// drop only if a locked artifact remains.
    /// </summary>
    public static int DropArtifact(string bossKey, bool isFirstDrop) {
        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
        List<bool> artifactList = savedGame.GetArtifactList(bossKey);
        List<int> notUnlockedIndices = new List<int>();
        int selectedIndex = -1;
        for (int i = 0; i != artifactList.Count; i++) {
            if (!artifactList[i]) {
                notUnlockedIndices.Add(i);
            }
        }
        
        if (notUnlockedIndices.Count > 0) {
            // The roll is 1 to 100, so a rate of 5 gives a 5% chance.
            int percent = UnityEngine.Random.Range(1, 101);
            if (percent <= Values.ARTIFACT_DROP_RATE || isFirstDrop) {
                selectedIndex = notUnlockedIndices[UnityEngine.Random.Range(0, notUnlockedIndices.Count)];
                savedGame.UnlockArtifact(bossKey, selectedIndex);
                Debug.Log(string.Format("drop artifact, index: {0}, percent: {1}", selectedIndex, percent));
            } else {
                Debug.Log(string.Format("don't drop artifact, index: {0}, percent: {1}", selectedIndex, percent));
            }
        }

        return selectedIndex;
    }

    /// <summary>
    /// level is the current level. The price is for the next level, hence the increment. Unknown
    /// types cost 1.
    /// </summary>
    public static long GetUpgradePrice(string type, long level) {
        long price = 0;
        level++;
        // Each party branch checks independently. A party type without a branch here keeps a price
        // of 0.
        if (MAX_PARTY_UPGRADE_LEVEL.ContainsKey(type)) {
            if (type.Equals(PartyUpgrade.ReloadButtonUpgrade.Value)) {
                price = 150;
            }

            if (type.Equals(PartyUpgrade.HeroPool.Value)) {
                price = (long) Math.Floor(500.0f * Math.Pow(level, 2));
            }

            if (type.Equals(PartyUpgrade.CostReductionBonus.Value)) {
                price = (long) Math.Floor(1000 * Math.Pow(level, 2));
            }

            if (type.Equals(PartyUpgrade.GoldBonus.Value)) {
                price = (long) Math.Floor(2000 * Math.Pow(level, 2));
            }

            if (type.Equals(PartyUpgrade.ExpMultiplierBonus.Value)) {
                price = (long) Math.Floor(2000 * Math.Pow(level, 2));
            }

            if (type.Equals(PartyUpgrade.OfflineGoldBonus.Value)) {
                price = (long) Math.Floor(2500 * Math.Pow(level, 2));
            }

            if (type.Equals(PartyUpgrade.GameSpeed.Value)) {
                price = (long) Math.Floor(20000 * Math.Pow(level, 2.5f));
            }

            if (type.Equals(PartyUpgrade.HireAll.Value)) {
                price = 500000;
            }

            if (type.Equals(PartyUpgrade.AutoRestart.Value)) {
                price = 1000000;
            }
            
            if (type.Equals(PartyUpgrade.SaveEquipment.Value)) {
                price = 2000000;
            }
            
            if (type.Equals(PartyUpgrade.ConvertGoldToGem.Value)) {
                price = 5000000;
            }
        } else if (MAX_MASTERY_UPGRADE_LEVEL.ContainsKey(type)) {
            // Mastery cost grows as 1.3 to the power of the next level. Level 0 costs 1, and level
            // 9 costs 13.
            price = (long) Math.Floor(Math.Pow(1.3, level));
        } else {
            price = 1;
        }

        return price;
    }

    /// <summary>
    /// Returns -1 for unknown types, so callers cannot treat it as a real limit.
    /// </summary>
    public static long GetMaxUpgradeLevel(string type) {
        if (MAX_PARTY_UPGRADE_LEVEL.ContainsKey(type)) {
            return MAX_PARTY_UPGRADE_LEVEL[type];
        } else if (MAX_MASTERY_UPGRADE_LEVEL.ContainsKey(type)) {
            return MAX_MASTERY_UPGRADE_LEVEL[type];
        }
        return -1;
    }

    public static int GetMaxHeroSkillLevel() {
        return Values.MAX_SKILL_LEVEL;
    }

    /// <summary>
    /// Throws for a level outside 0 to 4.
    /// </summary>
    public static int GetPartySlotValue(int level) {
        List<int> partySlots = new List<int>() { 0, 1, 2, 3, 4 };
        return partySlots[level];
    }

    public static int GetHeroPoolValue(int level) {
        // Level 5 jumps from 4 to 6. Levels above 5 throw, which matches the HeroPool maximum of
        // 5.
        List<int> heroPool = new List<int>() { 0, 1, 2, 3, 4, 6 };
        return heroPool[level];
    }

    public static double GetGoldBonusValue(int level) {
        return 0.25 * level;
    }

    public static double GetExpMultiplierBonusValue(int level) {
        return 0.1 * level;
    }

    public static bool IsGoldBonusUnlocked() {
        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
        int goldBonusLevel = (int) savedGame.GetUpgradeLevel(PartyUpgrade.GoldBonus.Value);
        return (goldBonusLevel > 0);
    }

    /// <summary>
    /// The level is ignored, so every level gets 0.85.
    /// </summary>
    public static double GetGoldBonusFromVideoRewardValue(int level) {
        return 0.85;
    }

    public static long GetFinalGoldBonusFromVideo(long originalGold) {
        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
        int goldBonusLevel = (int) savedGame.GetUpgradeLevel(PartyUpgrade.GoldBonus.Value);
        return (long) (originalGold * GetGoldBonusFromVideoRewardValue(goldBonusLevel));
    }

    /// <summary>
    /// There is no reduction at level 0. Level 1 and above jumps to a flat 6 plus one per further
    /// level.
    /// </summary>
    public static int GetFlatCostRecudtionValue(int level) {
        if (level == 0) {
            return 0;
        }
        return 5 + level;
    }

    public static double GetCostRecudtionValue(int level) {
        return 0.045 * level;
    }

    public static long GetOfflineGoldBonusValue(int level) {
        /* Gold per min */
        return 250 * level;
    }

    public static long GetTotalGoldFromOfflineBonus(int offlineGoldLevel, int minute) {
        return GetOfflineGoldBonusValue(offlineGoldLevel) * minute;
    }

    public static long GetGoldFactoryLimit(int level) {
        return 5000 * level;
    }

    /// <summary>
    /// The limit uses 3000 per level, not the 5000 used by the overload that takes a level.
    /// </summary>
    public static long GetGoldFactoryLimit() {
        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
        long offlineGoldLvl = savedGame.GetUpgradeLevel(PartyUpgrade.OfflineGoldBonus.Value);
        return 3000 * offlineGoldLvl;
    }

    public static long GetGoldFromFactory() {
        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
        long offlineGoldLvl = savedGame.GetUpgradeLevel(PartyUpgrade.OfflineGoldBonus.Value);
        long goldPerMin = GetOfflineGoldBonusValue((int) offlineGoldLvl);
        DateTime lastPlay = savedGame.GetGoldFactoryTime();
        TimeSpan span = DateTime.Now.Subtract(lastPlay);
        Debug.Log("TotalMinutes: " + span.TotalMinutes);
        // Partial minutes are dropped. A clock set back before the saved time gives negative gold,
        // since only the upper bound is clamped.
        long gold = ((int) span.TotalMinutes) * goldPerMin;
        long factoryLimit = GetGoldFactoryLimit();
        if (gold > factoryLimit) {
            gold = factoryLimit;
        }
        return gold;
    }

    public static double GetGameSpeedValue(int level) {
        return 0.35 * level;
    }

    public static int GetHeroUnlockPriceValue(string heroClass) {
        int heroTierLevel = GetHeroTierLevel(heroClass);
        return (int) (7500 * Math.Pow(heroTierLevel, 2));
    }
    
    /// <summary>
    /// Level 0 gives 10 and level 10 gives about 201. Large levels overflow int.
    /// </summary>
    public static int GetHeroUpgradePriceValue(long level) {
        return (int) Math.Floor(10 * Math.Pow(1.35, level));
    }

    public static int GetSkillPointForLevel(int level) {
        int tier = level / Values.REBIRTH_LEVEL;
        return tier;
    }

    public static int GetSkillPointForLevelUpSkill(int level, bool isLastSkill) {
        int skillPoint = level;
        if (isLastSkill) {
            skillPoint *= 2;
        }
        return skillPoint;
    }

    /// <summary>
    /// Removes whole multiples of REBIRTH_LEVEL and keeps the remainder, with a floor of 1.
    /// Example: 37 gives 7, and 30 gives 1.
    /// </summary>
    public static int SubtractHeroLevelBeforeExchangeSkillPoint(int currentLevel) {
        int mod = currentLevel / Values.REBIRTH_LEVEL;

        Debug.Log("mod: "+mod);
        int levelToSubtract = Values.REBIRTH_LEVEL * mod;
        int result = currentLevel - levelToSubtract;
        if (result <= 0) {
            result = 1;
        }

        return result;
    }

    public static double GetHpUpgradeValue(long level) {
        return 5*level;
    }

    public static double GetHpRegenUpgradeValue(long level) {
        return level;
    }

    public static double GetPhysicalDamageUpgradeValue(long level) {
        return level;
    }

    public static double GetMagicalDamageUpgradeValue(long level) {
        return level;
    }

    public static double GetCriticalUpgradeValue(long level) {
        return level;
    }

    public static double GetCriticalDamageUpgradeValue(long level) {
        return 2*level;
    }

    public static double GetDamageReductionUpgradeValue(long level) {
        return level;
    }

    public static double GetEvasionUpgrade(long level) {
        return level;
    }

    public static int GetEquipmentPrice(int index, string equipmentSubType) {
        if (equipmentSubType.Equals(EquipmentSubType.Ring.Value)) {
            return (int) (1000 * Math.Pow(1.45, index));
        }
        return (int) (500 * Math.Pow(1.45, index));
    }

    public static int GetLegendaryEquipmentPrice(int index) {
        return (int) (2000 * Math.Pow(1.45, index));
    }

    /// <summary>
    /// rank is converted to 1-based before pricing. Non-ring exponents step up every five ranks, so
    /// rank 5 (after the increment) uses 5^2.65 = 71.
    /// </summary>
    public static long GetMysteriousChestGoldPrice(int rank, bool isRing) {
        rank++;
        long basePrice = isRing? 3000 : 450;
        int factor = (int) Math.Pow(rank, 2.5f);
        if (!isRing) {
            if (rank <= 5) {
                factor = (int) Math.Pow(rank, 2.65);
            } else if (rank <= 10) {
                factor = (int) Math.Pow(rank, 2.8);
            } else if (rank <= 15) {
                factor = (int) Math.Pow(rank, 2.95);
            } else {
                factor = (int) Math.Pow(rank, 3.2);
            }
        }
        
        NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
        // Example: a non-ring at rank 1 in universe 1 gives 450 * 6 = 2700, before cost reduction.
        long originalPrice = (long) (basePrice * factor * Math.Pow(savedGame.currentUniverse, 0.25f));
        return GetReductionPrice(originalPrice);
    }

    /// <summary>
    /// rank is 1-based after the increment. Rank 0 costs 20 gems for a non-ring or 30 for a ring.
    /// </summary>
    public static int GetMysteriousChestGemPrice(int rank, bool isRing) {
        rank++;
        if (!isRing) {
            return 10 + (rank * 10);
        }
        return 15 + (rank * 15);
    }

    /// <summary>
    /// Rounds up first, then abbreviates by powers of 1000. Example: 1234567 gives log1000 of about
    /// 2.03, so it divides by 1000^2 and prints "1.23M". Values of 1000^7 and above would index
    /// past "QI" and throw.
    /// </summary>
    public static string NumberToString(double valueToConvert) {
        valueToConvert = Math.Ceiling(valueToConvert);
        List<String> validSuffix = new List<string>() {
            "K", "M", "B", "T", "QA", "QI"
        };
        // Values below 1000, including negatives, print as whole numbers because of the earlier
        // Math.Ceiling.
        if(valueToConvert < 1000) {
            //If value is less than thousand return the value only
            return string.Empty + valueToConvert;
        }
        else {
            //get Log1000 of the number
            double valueToConvertLog1000 = Math.Log(valueToConvert) / Math.Log(1000);
            int valueToConvertLog1000Int = (int)valueToConvertLog1000;
            // Suffix index is the power minus one, so power 1 maps to "K" and power 6 maps to
            // "QI".
            return (valueToConvert / Math.Pow(1000, valueToConvertLog1000Int)).ToString("0.00") + validSuffix[valueToConvertLog1000Int - 1];
        }
    }

    public static List<string> GetEquipmentBonuses() {
        return new List<string>(equipmentBonuses);
    }

    /// <summary>
    /// Attack is listed only when both min and max are nonzero. Later stats prepend newlines.
    /// </summary>
    public static string GetStatString(Stats stats) {
        string result = string.Empty;
        float valueToCompare = 0.0f;

        if (Math.Abs(stats.minAttack.Max - valueToCompare) > double.Epsilon && Math.Abs(stats.maxAttack.Max - valueToCompare) > double.Epsilon) {
            result += string.Format("{0}: {1} ~ {2}", attackDamageString.ToString(), NumberToString(stats.minAttack.Max), NumberToString(stats.maxAttack.Max));
        }

        if (Math.Abs(stats.criticalChance.Max - valueToCompare) > double.Epsilon) {
            result += string.Format("\n{0}: {1}%", criticalString.ToString(), NumberToString(stats.criticalChance.Max));
        }

        if (Math.Abs(stats.criticalDamage.Max - valueToCompare) > double.Epsilon) {
            result += string.Format("\n{0}: {1}%", criticalDamageString.ToString(), NumberToString(stats.criticalDamage.Max));
        }

        if (Math.Abs(stats.lifeSteal.Max - valueToCompare) > double.Epsilon) {
            result += string.Format("\n{0}: {1}%", lifeStealString.ToString(), NumberToString(stats.lifeSteal.Max));
        }

        if (Math.Abs(stats.health.Max - valueToCompare) > double.Epsilon) {
            result += string.Format("\n{0}: {1}", healthString.ToString(), NumberToString(stats.health.Max));
        }

        if (Math.Abs(stats.healthRegenPercentage.Max - valueToCompare) > double.Epsilon) {
            result += string.Format("\n{0} / turn: {1}%", healthRegenString.ToString(), NumberToString(stats.healthRegenPercentage.Max));
        }

        if (Math.Abs(stats.evasionChance.Max - valueToCompare) > double.Epsilon) {
            result += string.Format("\n{0}: {1}%", evasionString.ToString(), NumberToString(stats.evasionChance.Max));
        }

        if (Math.Abs(stats.damageReduction.Max - valueToCompare) > double.Epsilon) {
            result += string.Format("\n{0}: {1}%", damageReductionString.ToString(), NumberToString(stats.damageReduction.Max));
        }

        if (Math.Abs(stats.goldBonus.Max - valueToCompare) > double.Epsilon) {
            result += string.Format("\n{0}: {1}%", goldString.ToString(), NumberToString(stats.goldBonus.Max));
        }

        if (Math.Abs(stats.gameSpeedBonus.Max - valueToCompare) > double.Epsilon) {
            result += string.Format("\n{0}: {1}%", gameSpeedString.ToString(), NumberToString(stats.gameSpeedBonus.Max));
        }

        if (Math.Abs(stats.expMultiplierBonus.Max - valueToCompare) > double.Epsilon) {
            result += string.Format("\n{0}: {1}%", expMultiplierString.ToString(), NumberToString(stats.expMultiplierBonus.Max));
        }

        // This only strips the lead when Environment.NewLine is "\n", since the removal cuts
        // exactly one character.
        if(result.StartsWith(Environment.NewLine, StringComparison.Ordinal)) {
            result = result.Substring(1, result.Length - 1);
        }
        
        return result;
    }

    /// <summary>
    /// Every entry is prefixed with a newline. The leading one is stripped below under the same
    /// NewLine rule.
    /// </summary>
    public static string GetStatString(List<SavedInventory.SavedStatBonus> savedStats) {
        string result = string.Empty;

        foreach(SavedInventory.SavedStatBonus savedStat in savedStats) {
            if(savedStat.key.Equals(EquipmentBonus.AttackDamage.Value)){
                result += string.Format("\n{0}: {1}", attackDamageString, savedStat.value);
            }
            
            if(savedStat.key.Equals(EquipmentBonus.CriticalChance.Value)){
                result += string.Format("\n{0}: {1}%", criticalString, savedStat.value);
            }
            
            if(savedStat.key.Equals(EquipmentBonus.CriticalDamage.Value)){
                result += string.Format("\n{0}: {1}%", criticalDamageString, savedStat.value);
            }
            
            if(savedStat.key.Equals(EquipmentBonus.LifeSteal.Value)){
                result += string.Format("\n{0}: {1}%", lifeStealString, savedStat.value);
            }
            
            if(savedStat.key.Equals(EquipmentBonus.MaxHealth.Value)){
                result += string.Format("\n{0}: {1}", healthString, savedStat.value);
            }
            
            if(savedStat.key.Equals(EquipmentBonus.HealthRegen.Value)){
                result += string.Format("\n{0}: {1}%", healthRegenString, savedStat.value);
            }
            
            if(savedStat.key.Equals(EquipmentBonus.Evasion.Value)){
                result += string.Format("\n{0}: {1}%", evasionString, savedStat.value);
            }
            
            if(savedStat.key.Equals(EquipmentBonus.DamageReduction.Value)){
                result += string.Format("\n{0}: {1}%", damageReductionString, savedStat.value);
            }
            
            if(savedStat.key.Equals(EquipmentBonus.BonusGold.Value)){
                result += string.Format("\n{0}: {1}%", goldString, savedStat.value);
            }

            if(savedStat.key.Equals(EquipmentBonus.GameSpeed.Value)){
                result += string.Format("\n{0}: {1}%", gameSpeedString, savedStat.value);
            }

            if(savedStat.key.Equals(EquipmentBonus.ExpMultiplierBonus.Value)){
                result += string.Format("\n{0}: {1}%", expMultiplierString, savedStat.value);
            }
        }

        if(result.StartsWith(Environment.NewLine, StringComparison.Ordinal)) {
            result = result.Substring(1, result.Length - 1);
        }

        Debug.Log("savedStats: " + savedStats.Count);
        Debug.Log("statString: " + result);

        return result;
    }

    
    /*
     * Equipments
     */
    public static string GetEquipmentTypeForHero(string heroClass) {
        string equipmentTypeForHero = string.Empty;
        if (heroClass.Equals(HeroClass.Knight.Value)) {
            equipmentTypeForHero = EquipmentSubType.Sword.Value;
        } 

        if (heroClass.Equals(HeroClass.Thief.Value)) {
            equipmentTypeForHero = EquipmentSubType.Dagger.Value;
        }

        if (heroClass.Equals(HeroClass.Archer.Value)) {
            equipmentTypeForHero = EquipmentSubType.Bow.Value;
        }

        if (heroClass.Equals(HeroClass.Priest.Value) || 
            heroClass.Equals(HeroClass.Wizard.Value) || 
            heroClass.Equals(HeroClass.Druid.Value) || 
            heroClass.Equals(HeroClass.Necromancer.Value)) {
            equipmentTypeForHero = EquipmentSubType.Staff.Value;
        }

        if (heroClass.Equals(HeroClass.Barbarian.Value)) {
            equipmentTypeForHero = EquipmentSubType.Axe.Value;
        }

        if (heroClass.Equals(HeroClass.Paladin.Value)) {
            equipmentTypeForHero = EquipmentSubType.Mace.Value;
        }

        if (heroClass.Equals(HeroClass.Templar.Value)) {
            equipmentTypeForHero = EquipmentSubType.Spear.Value;
        }

        Debug.Log("GetEquipmentTypeForHero: "+heroClass);
        Debug.Log("GetEquipmentTypeForHero: "+equipmentTypeForHero);
        return equipmentTypeForHero;
    }

    public static string GetDamageTypeOfThisHero(string hero) {
        string damageType = DamageType.Physical.Value;
        if(hero.Equals(HeroClass.Priest.Value) || 
            hero.Equals(HeroClass.Wizard.Value) ||
            hero.Equals(HeroClass.Druid.Value) ||
            hero.Equals(HeroClass.Necromancer.Value)){
            damageType = DamageType.Magical.Value;
        }

        return damageType;
    }
    
    /// <summary>
    /// Floors 1 to 10 give level 1, and floor 11 jumps to 6. Example: floor 25 gives 12, and floor
    /// 20 gives 12.
    /// </summary>
    public static int GetMonsterLevelByDungeonFloor(int floor) {
        if (floor <= 10) {
            return 1;
        }

        return (floor / 10) * 6;
    }

    /// <summary>
    /// Throws for GameSpeed and unknown keys, because the index map lists only ten bonuses.
    /// </summary>
    public static int GetBonusStatIndex(string bonusStat) {
        return EquipmentBonusIndices[bonusStat];
    }
    
    public static String GetLocalizedEquipmentType(string equipmentType) {
        return ((LocalizedString) ("equipment_" + equipmentType.ToLower())).ToString();
    }

    /* Localized Value */
    public static String GetLocalizedAttack() {
        return attackDamageString.ToString();
    }

    public static String GetLocalizedHealth() {
        return healthString.ToString();
    }

    public static String GetLocalizedHealthRegen() {
        return healthRegenString.ToString();
    }

    public static String GetLocalizedLifeSteal() {
        return lifeStealString.ToString();
    }

    public static String GetLocalizedCritical() {
        return criticalString.ToString();
    }

    public static String GetLocalizedCriticalDamage() {
        return criticalDamageString.ToString();
    }

    public static String GetLocalizedGoldBonus() {
        return goldString.ToString();
    }

    public static String GetLocalizedGameSpeedBonus() {
        return gameSpeedString.ToString();
    }

    public static String GetLocalizedExpmultiplierBonus() {
        return expMultiplierString.ToString();
    }

    /// <summary>
    /// Example: level 2 with value 10 in universe 1 gives ceil(10 * 2.46) = 25.
    /// </summary>
    public static float GetScaleValueForSkill(int level, float value) {
        int universeLvl = GameDataManager.Instance.GetNewSavedGame().currentUniverse;
        float newValue = (float) (value * (Math.Pow(level, 1.3f) * Math.Pow(universeLvl, 0.3)));
        return Mathf.Ceil(newValue);
    }
}
