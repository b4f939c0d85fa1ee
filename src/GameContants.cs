/*
 * Holds the game's shared lookup tables and balance formulas in one static class: scene ids,
 * string-key wrapper types for classes, equipment, bosses and upgrades, rune name maps, and the
 * price, drop and experience curves. Most formulas are pure arithmetic. Several read the current
 * save through GameDataManager.Instance.GetNewSavedGame() for upgrade levels, universe and buff
 * flags, and some write bonus gold, bonus shards or unlocked artifacts back to it. The Update
 * methods rebuild the mutable Values fields GAME_SPEED_BONUS, EXP_MULTIPLIER_BONUS and BONUS_GOLD,
 * which GetValueConstant and GetGoldDrop then read, so they need to run again whenever upgrades,
 * buffs or hero stats change. Init fills the skill time table before GetLearningSkillTime can be
 * used, and the stat text helpers turn Stats or saved bonuses into localized lines through I2
 * terms.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Everything here is static, so the bonus fields, the per-class exp map and the tables filled by
/// Init live for the whole app session and are shared by every caller.
/// </summary>
public static class GameContants {

	/// <summary>
	/// Scene indices paired with the scene names below; they don't share numbering with the
	/// GAME_SCENE enum further down.
	/// </summary>
	public static readonly int MAIN_MENU_SCENE = 0;
	public static readonly int GAMEPLAY_SCENE = 1;
	public static readonly int LOADING_SCENE = 2;

	public static readonly String MAIN_MENU_SCENE_NAME = "MainMenuScene";
	public static readonly String GAMEPLAY_SCENE_NAME = "GameplayScene";
	public static readonly String LOADING_SCENE_NAME = "LoadingScene";

	/// <summary>
	/// Each field wraps an I2 term key, and every use calls ToString to get the term in the current
	/// language, so labels follow a language change without rebuilding these fields.
	/// </summary>
	private static I2.Loc.LocalizedString attackDamageString = "hero_stats_damage";
	private static I2.Loc.LocalizedString healthString = "hero_stats_health";
	private static I2.Loc.LocalizedString healthRegenString = "hero_stats_health_regen";
	private static I2.Loc.LocalizedString criticalString = "hero_stats_critical";
	private static I2.Loc.LocalizedString criticalDamageString = "hero_stats_critical_damage";
	private static I2.Loc.LocalizedString lifeStealString = "hero_stats_life_steal";
	private static I2.Loc.LocalizedString evasionString = "hero_stats_evasion";
	private static I2.Loc.LocalizedString damageReductionString = "hero_stats_damage_reduction";
	private static I2.Loc.LocalizedString goldString = "hero_stats_gold_bonus";
	private static I2.Loc.LocalizedString gameSpeedString= "hero_stats_game_speed_bonus";
	private static I2.Loc.LocalizedString expMultiplierString = "hero_stats_exp_multiplier";

	/// <summary>
	/// Maps a hero class key to the sum of expMultiplierBonus.Max over all heroes of that class, as
	/// percent. UpdateExpMultiplierBonus replaces it and GetExpMultiplierOfEachClass reads it, so
	/// it stays empty until the first update.
	/// </summary>
	private static Dictionary<string, float> expMultiplierOfEachHero = new Dictionary<string, float>();

	/// <summary>
	/// The enum's underlying values (LOADING_SCENE = 0, MAIN_MENU_SCENE = 1) differ from the int
	/// scene constants above (LOADING_SCENE = 2, MAIN_MENU_SCENE = 0), so casting one to the other
	/// gives the wrong scene.
	/// </summary>
	public enum GAME_SCENE {
		LOADING_SCENE,
		MAIN_MENU_SCENE,
		GAMEPLAY_SCENE
	}

	public enum LOADING_SCREEN_TYPE {
		TO_GAMEPLAY,
		TO_MAIN_MENU
	}

	/// <summary>
	/// Tutorial keys in play order. GetTutorialIndex returns a position in this list, so inserting
	/// a key shifts the index of every later step, and an unknown key yields -1.
	/// </summary>
	private static readonly List<String> tutorialList = new List<string>() {
		GameContants.Tutorial.MerchantMeetsKnight.Value,
		GameContants.Tutorial.FirstFight.Value,
		GameContants.Tutorial.UpgradeHero.Value,
		GameContants.Tutorial.CollectMinGoldForUnlockPartyUpgrade.Value,
		GameContants.Tutorial.IntroducePartyUpgrade.Value,
		GameContants.Tutorial.UnlockHero.Value
	};

	/// <summary>
	/// Lists versions 1.0 and 2.0 only; the later GAME_VERSION constants in Values are not part of
	/// it.
	/// </summary>
	public static readonly List<double> GAME_VERSIONS = new List<double>() {
		GameContants.Values.GAME_VERSION_1_0,
		GameContants.Values.GAME_VERSION_2_0,
	};

	#region Constants
	/// <summary>
	/// Tuning numbers. Most are readonly, but SPEED_MODE, NEXT_TURN_DELAY, GAME_SPEED_BONUS,
	/// EXP_MULTIPLIER_BONUS and BONUS_GOLD are plain statics that code can change at run time.
	/// </summary>
	public static class Values {

		public static readonly double GAME_VERSION_1_0 = 1.0;
		public static readonly double GAME_VERSION_2_0 = 2.0;
		public static readonly double GAME_VERSION_3_0 = 3.0;
		public static readonly double GAME_VERSION_4_0 = 4.0;
		public static readonly double GAME_VERSION_5_0 = 5.0;
		public static readonly double GAME_VERSION_6_0 = 6.0;
		public static readonly double GAME_VERSION_7_0 = 7.0;
		public static readonly double GAME_VERSION_8_0 = 8.0;
		public static readonly double GAME_VERSION_9_0 = 9.0;
		public static readonly double GAME_VERSION_10_0 = 10.0;
		public static readonly double GAME_VERSION_11_0 = 11.0;
		public static readonly double GAME_VERSION_12_0 = 12.0;
		public static readonly double GAME_VERSION_13_0 = 13.0;
		public static readonly double GAME_VERSION_14_0 = 14.0;
		public static readonly double GAME_VERSION_15_0 = 15.0;
		public static readonly double GAME_VERSION_16_0 = 16.0;
		public static readonly double GAME_VERSION_17_0 = 17.0;

		public static readonly int MAX_UNIVERSE = 7;
		public static readonly int MAX_FREE_BUFF = 15;
		public static readonly int MAX_HERO_LEVEL_FROM_FREE_BUFF = 5;
		public static readonly int MAX_GAME_SPEED_FROM_FREE_BUFF = 100;
		/// <summary>
		/// Percent. UpdateExpMultiplierBonus divides it by 100, so an active free exp buff sets
		/// EXP_MULTIPLIER_BONUS to 1.
		/// </summary>
		public static readonly float EXP_MULTIPLIER_FROM_FREE_BUFF = 100;
		public static readonly int MAX_MIN_FREE_GEM = 5;
		public static readonly int MAX_MIN_FREE_BUFF = 5;

		public static readonly int FREE_BUFF_FLOOR = 5;
		public static readonly int REBIRTH_LEVEL = 10;
		/// <summary>
		/// GetExpMultiplierBonusForRebirth starts from this value for the first rebirth step, at
		/// level 10.
		/// </summary>
		public static readonly float BASE_EXP_MULTIPLIER_PER_REBIRTH_BONUS = 5f;
		/// <summary>
		/// Added once for each further 10 levels past the first step, so level 30 gives 5 + 2 * 10
		/// = 25.
		/// </summary>
		public static readonly float EXP_MULTIPLIER_PER_REBIRTH_BONUS = 10f;

		public static readonly int MAX_MIN_SHOW_AD = 4;
		public static readonly long TestMoney = 999999999;
		public static bool SPEED_MODE = false;

		public static readonly float PANEL_MOVE_UP_TIME = 0.125f;
		public static readonly float PANEL_MOVE_DOWN_TIME = 0.075f;

		public static readonly int MAX_HERO_LEVEL = 100;
		/// <summary>
		/// A fraction rather than a percent. GetValueConstant divides timings by 1 + this value,
		/// and UpdateGameSpeedBonus rebuilds it from the GameSpeed upgrade, hero stats and the free
		/// buff.
		/// </summary>
		public static float GAME_SPEED_BONUS = 0;
		/// <summary>
		/// Rebuilt by UpdateExpMultiplierBonus from the ExpMultiplierBonus party upgrade level, or
		/// set to 1 by the free buff.
		/// </summary>
		public static float EXP_MULTIPLIER_BONUS = 0;
		/// <summary>
		/// Fraction of base gold paid as bonus. GetGoldDrop multiplies each drop by it, and
		/// UpdateBonusGold rebuilds it, e.g. 1.5 turns a drop of 84 into a bonus of 126.
		/// </summary>
		public static float BONUS_GOLD = 0f;

		/// <summary>
		/// Not readonly, so code elsewhere can change the turn delay at run time.
		/// </summary>
		public static float NEXT_TURN_DELAY = 0.15f;
		public static readonly float UNIT_MOVE_DELAY = 0f;
		/// <summary>
		/// Percent. UpdateBonusGold divides it by 100, so an active free gold buff adds 1 to
		/// BONUS_GOLD.
		/// </summary>
		public static readonly float GOLD_BONUS_FROM_FREE_BUFF = 100f;
		/// <summary>
		/// Gold cap per OfflineGoldBonus level used by GetGoldFactoryLimit, e.g. level 3 caps
		/// stored factory gold at 30000.
		/// </summary>
		public static readonly long BASED_GOLD_FACTORY = 10000;

		public static readonly float SCREEN_FADE_IN_TIME = 0.75f;
		public static readonly float SCREEN_FADE_OUT_TIME = 1f;
		public static readonly float SCREEN_FADE_DELAY_TIME = 1.25f;
		public static readonly float LOADING_SCREEN_DELAY = 1.75f;

		public static readonly float UNIT_MOVE_IN_CASTLE_MIN = 0.4f;
		public static readonly float UNIT_MOVE_IN_CASTLE_MAX = 0.6f;
		public static readonly float UNIT_MOVE_DELAY_IN_CASTLE_MIN = 0.2f;
		public static readonly float UNIT_MOVE_DELAY_IN_CASTLE_MAX = 0.45f;

		public static readonly float UNIT_MOVE_TIME = 0.18f;
		public static readonly float UNIT_MOVE_TO_EXIT_TIME = 0.2f;
		public static readonly float HP_REGEN_DELAY = 0.15f;
		public static readonly float NUMBER_TEXT_MOVE_TIME = 0.18f;
		public static readonly float UNIT_MOVE_ATTACK_TIME = 0.125f;

		public static readonly int TOTAL_RUNE_INVENTORY_SLOT = 100;
		public static readonly int RUNE_PRICE = 1000;

		public static readonly float KNIGHT_SHIELD_HEAL_TIME = 0.15f;
		public static readonly float DOUBLE_ATTACK_DELAY_TIME = 0.3f;

		public static readonly float ARROW_SPEED = 0.1f;
		public static readonly float MIN_HIT_RATE = 27.7f;
		public static readonly float BASED_HIT_RATE = 77.7f;
		/// <summary>
		/// Bounds for the roll in GetGoldDrop. Unity's int Random.Range excludes its upper bound,
		/// so rolls run from 20 to 39.
		/// </summary>
		public static readonly int MIN_GOLD_DROP = 20;
		public static readonly int MAX_GOLD_DROP = 40;


		/// <summary>
		/// Base of GetExpForLevelUp, scaled by level to the power 1.35, or 1.65 on multiples of
		/// ten.
		/// </summary>
		public static readonly int BASE_EXP_LEVEL_UP = 100;
		/// <summary>
		/// Base of GetExpDrop before the monster level and universe scaling.
		/// </summary>
		public static readonly int BASE_EXP_DROP = 54;
		/// <summary>
		/// Share of base exp added per universe above the first in GetExpDrop, e.g. universe 2 adds
		/// 35 percent.
		/// </summary>
		public static readonly float BASE_EXP_INCREASE = 0.35f;

		/// <summary>
		/// Percent chance used by DropArtifact against a roll of 1 to 100, so 13 rolls out of 100
		/// drop an artifact.
		/// </summary>
		public static readonly int ARTIFACT_DROP_RATE = 13;

		public static readonly int FREE_GEM = 10;
		public static readonly int SUPER_LARGE_GEM = 10000;
		public static readonly int LARGE_GEM = 4400;
		public static readonly int MEDIUM_GEM = 1350;
		public static readonly int SMALL_GEM = 450;
		public static readonly int TINY_GEM = 200;
		public static readonly int LEGENDARY_CHEST_PRICE = 200;
		public static readonly int RANDOM_NEW_STATS_PRICE = 50;

		/// <summary>
		/// Gem prices that GetUnlockHeroGemPrice picks by GetHeroTierLevel; tier 3 also covers any
		/// tier above 2.
		/// </summary>
		public static readonly int UNLOCK_HERO_TIER_1_GEM_PRICE = 200;
		public static readonly int UNLOCK_HERO_TIER_2_GEM_PRICE = 350;
		public static readonly int UNLOCK_HERO_TIER_3_GEM_PRICE = 450;

		public static readonly int MAX_SKILL_LEVEL = 10;

		public static readonly float BONUS_EXP_PER_REBIRTH = 5;
		public static readonly float BONUS_ATTACK_DAMAGE_PER_UPGRADE = 12;

		//Free Bundle
		public static readonly int FREE_GOLD_REMOVE_AD = 10000;
		public static readonly int FREE_SHARD_REMOVE_AD = 20;
		public static readonly int FREE_GOLD_UNLOCK_ALL_HEROES = 50000;
		public static readonly int FREE_SHARD_UNLOCK_ALL_HEROES = 50;
		public static readonly int FREE_GOLD_UNLOCK_ALL_UPGRADES = 100000;
		public static readonly int FREE_SHARD_UNLOCK_ALL_UPGRADES = 100;
		public static readonly int CONVERT_GOLD_TO_GEM_GOLD_PRICE = 300000;
		public static readonly int CONVERT_GOLD_TO_GEM_GEM_PER_GOLD = 45;

		//Shard Factory
		public static readonly int SHARD_FACTORY_GOLD_PRICE = 5000;
		public static readonly int SHARD_FACTORY_SHARD_PER_GOLD = 30;
		public static readonly int FREE_SHARE_GOLD = 3500;
	}
	#endregion

	/// <summary>
	/// String-key wrapper: each static property builds a new instance holding a fixed key. Compare
	/// through Value rather than by reference, because two reads of the same property are different
	/// objects, and setting Value on one instance never changes what the property returns next
	/// time.
	/// </summary>
	public class Tutorial {
		private Tutorial(string value) { Value = value; }

		public string Value { get; set; }

		public static Tutorial MerchantMeetsKnight {
			get { return new Tutorial("MERCHANT_MEETS_KNIGHT"); }
		}

		public static Tutorial FirstFight {
			get { return new Tutorial("FIRST_FIGHT"); }
		}

		public static Tutorial UpgradeHero {
			get { return new Tutorial("UPGRADE_HERO"); }
		}

		public static Tutorial CollectMinGoldForUnlockPartyUpgrade {
			get { return new Tutorial("COLLECT_MIN_GOLD_FOR_UNLOCK_PARTY_UPGRADE"); }
		}

		public static Tutorial IntroducePartyUpgrade {
			get { return new Tutorial("INTRODUCE_PARTY_UPGRADE"); }
		}

		public static Tutorial UnlockHero {
			get { return new Tutorial("UNLOCK_HERO"); }
		}
	}

	/// <summary>
	/// Same wrapper pattern as Tutorial; each read creates a fresh instance carrying the event key.
	/// </summary>
	public class TutorialEvent {
		private TutorialEvent(string value) { Value = value; }

		public string Value { get; set; }

		public static TutorialEvent TapKnight {
			get { return new TutorialEvent("TAP_KNIGHT"); }
		}

		public static TutorialEvent TapHire {
			get { return new TutorialEvent("TAP_HIRE"); }
		}

		public static TutorialEvent TapPortal {
			get { return new TutorialEvent("TAP_PORTAL"); }
		}

		public static TutorialEvent TapMerchant {
			get { return new TutorialEvent("TAP_MERCHANT"); }
		}

		public static TutorialEvent TapUpgradeHero {
			get { return new TutorialEvent("TAP_UPGRADE_HERO"); }
		}

		public static TutorialEvent TapLevelUp {
			get { return new TutorialEvent("TAP_LEVEL_UP"); }
		}
	}

	/// <summary>
	/// Same wrapper pattern; the keys name background music tracks, the dungeon ones in bands of
	/// twenty floors.
	/// </summary>
	public class BGMNames {
		private BGMNames(string value) { Value = value; }

		public string Value { get; set; }

		public static BGMNames BGM_HOME {
			get { return new BGMNames("BGM_HOME"); }
		}

		public static BGMNames BGM_GAME_OVER {
			get { return new BGMNames("BGM_GAME_OVER"); }
		}

		public static BGMNames BGM_MINI_BOSS {
			get { return new BGMNames("BGM_MINI_BOSS"); }
		}

		public static BGMNames BGM_BOSS {
			get { return new BGMNames("BGM_BOSS"); }
		}

		public static BGMNames BGM_DUN_1_19 {
			get { return new BGMNames("BGM_DUN_1_19"); }
		}

		public static BGMNames BGM_DUN_20_39 {
			get { return new BGMNames("BGM_DUN_20_39"); }
		}

		public static BGMNames BGM_DUN_40_59 {
			get { return new BGMNames("BGM_DUN_40_59"); }
		}

		public static BGMNames BGM_DUN_60_79 {
			get { return new BGMNames("BGM_DUN_60_79"); }
		}

		public static BGMNames BGM_DUN_80_99 {
			get { return new BGMNames("BGM_DUN_80_99"); }
		}
	}

	/// <summary>
	/// Same wrapper pattern. GetDamageTypeOfThisHero returns one of these two keys for every class.
	/// </summary>
	public class DamageType {
		private DamageType(string value) { Value = value; }

		public string Value { get; set; }

		public static DamageType Physical {
			get { return new DamageType("PHYSICAL"); }
		}

        public static DamageType Magical {
            get { return new DamageType("MAGICAL"); }
		}
	}

	/// <summary>
	/// Class keys. DruidProtector uses a mixed-case key and, like None, is left out of heroClasses,
	/// so GetHeroIndex returns -1 for both.
	/// </summary>
	public class HeroClass {
		private HeroClass(string value) { Value = value; }

		public string Value { get; set; }

		public static HeroClass None {
			get { return new HeroClass("NONE"); }
		}

		public static HeroClass Knight {
			get { return new HeroClass("KNIGHT"); }
		}

		public static HeroClass Thief {
			get { return new HeroClass("THIEF"); }
		}

		public static HeroClass Priest {
			get { return new HeroClass("PRIEST"); }
		}

		public static HeroClass Archer {
			get { return new HeroClass("ARCHER"); }
		}

		public static HeroClass Wizard {
			get { return new HeroClass("WIZARD"); }
		}

		public static HeroClass Barbarian {
			get { return new HeroClass("BARBARIAN"); }
		}

		public static HeroClass Druid {
			get { return new HeroClass("DRUID"); }
		}

		public static HeroClass DruidProtector {
			get { return new HeroClass("DruidProtector"); }
		}

		public static HeroClass Paladin {
			get { return new HeroClass("PALADIN"); }
		}

		public static HeroClass Templar {
			get { return new HeroClass("TEMPLAR"); }
		}

		public static HeroClass Necromancer {
			get { return new HeroClass("NECROMANCER"); }
		}
	}

	/// <summary>
	/// Same wrapper pattern for monster kind keys.
	/// </summary>
	public class MonsterType {
		private MonsterType(string value) { Value = value; }

		public string Value { get; set; }

		public static MonsterType MeleeWeak {
			get { return new MonsterType("MeleeWeak"); }
		}

		public static MonsterType MeleeStrong {
			get { return new MonsterType("MeleeStrong"); }
		}

		public static MonsterType RangeWeak {
			get { return new MonsterType("RangeWeak"); }
		}

		public static MonsterType RangeStrong {
			get { return new MonsterType("RangeStrong"); }
		}

		public static MonsterType MiniMeleeBoss {
			get { return new MonsterType("MiniMeleeBoss"); }
		}

		public static MonsterType MiniRangeBoss {
			get { return new MonsterType("MiniRangeBoss"); }
		}

		public static MonsterType MeleeBoss {
			get { return new MonsterType("MeleeBoss"); }
		}

		public static MonsterType RangeBoss {
			get { return new MonsterType("RangeBoss"); }
		}
	}

	/// <summary>
	/// Weapon kind keys. GetEquipmentTypeForHero maps each class to one of these, and Ring doubles
	/// the base price in GetEquipmentPrice.
	/// </summary>
	public class EquipmentSubType {
		private EquipmentSubType(string value) { Value = value; }

		public string Value { get; set; }

		public static EquipmentSubType Sword {
			get { return new EquipmentSubType("Sword"); }
		}

		public static EquipmentSubType Dagger {
			get { return new EquipmentSubType("Dagger"); }
		}

		public static EquipmentSubType Bow {
			get { return new EquipmentSubType("Bow"); }
		}

		public static EquipmentSubType Staff {
			get { return new EquipmentSubType("Staff"); }
		}

		public static EquipmentSubType Axe {
			get { return new EquipmentSubType("Axe"); }
		}

		public static EquipmentSubType Mace {
			get { return new EquipmentSubType("Mace"); }
		}

		public static EquipmentSubType Spear {
			get { return new EquipmentSubType("Spear"); }
		}

		public static EquipmentSubType Ring {
			get { return new EquipmentSubType("Ring"); }
		}
	}

	/// <summary>
	/// Same wrapper pattern for ring stat keys.
	/// </summary>
	public class RingKey {
		private RingKey(string value) { Value = value; }

		public string Value { get; set; }

		public static RingKey RingDmg {
			get { return new RingKey("RingDmg"); }
		}

		public static RingKey RingHp {
			get { return new RingKey("RingHp"); }
		}

		public static RingKey RingCrit {
			get { return new RingKey("RingCrit"); }
		}

		public static RingKey RingLifeSteal {
			get { return new RingKey("RingLifeSteal"); }
		}

		public static RingKey RingDamageReduction {
			get { return new RingKey("RingDamageReduction"); }
		}

		public static RingKey RingEvasion {
			get { return new RingKey("RingEvasion"); }
		}

		public static RingKey RingGold {
			get { return new RingKey("RingGold"); }
		}

		public static RingKey RingExpMultiplier {
			get { return new RingKey("RingExpMultiplier"); }
		}
	}

	/// <summary>
	/// Same wrapper pattern; a hero has one weapon slot and three ring slots.
	/// </summary>
	public class EquipmentType {
		private EquipmentType(string value) { Value = value; }

		public string Value { get; set; }

		public static EquipmentType Weapon {
			get { return new EquipmentType("Weapon"); }
		}

		public static EquipmentType RingFirst {
			get { return new EquipmentType("RingFirst"); }
		}

		public static EquipmentType RingSecond {
			get { return new EquipmentType("RingSecond"); }
		}

		public static EquipmentType RingThird {
			get { return new EquipmentType("RingThird"); }
		}
	}

	/// <summary>
	/// Same wrapper pattern for the three equipment rank keys.
	/// </summary>
	public class EquipmentRank {
		private EquipmentRank(string value) { Value = value; }

		public string Value { get; set; }

		public static EquipmentRank Normal {
			get { return new EquipmentRank("Normal"); }
		}

		public static EquipmentRank Enchanted {
			get { return new EquipmentRank("Enchanted"); }
		}

		public static EquipmentRank Legendary {
			get { return new EquipmentRank("Legendary"); }
		}
	}

	/// <summary>
	/// Bonus stat keys. GameSpeed exists here but is left out of equipmentBonuses and
	/// EquipmentBonusIndices, so only GetStatString(List) renders it.
	/// </summary>
	public class EquipmentBonus {
		private EquipmentBonus(string value) { Value = value; }

		public string Value { get; set; }

		public static EquipmentBonus AttackDamage {
			get { return new EquipmentBonus("AttackDamage"); }
		}

		public static EquipmentBonus CriticalChance {
			get { return new EquipmentBonus("CriticalChance"); }
		}

		public static EquipmentBonus CriticalDamage {
			get { return new EquipmentBonus("CriticalDamage"); }
		}

		public static EquipmentBonus LifeSteal {
			get { return new EquipmentBonus("LifeSteal"); }
		}

		public static EquipmentBonus MaxHealth {
			get { return new EquipmentBonus("MaxHealth"); }
		}

		public static EquipmentBonus HealthRegen {
			get { return new EquipmentBonus("HealthRegen"); }
		}

		public static EquipmentBonus Evasion {
			get { return new EquipmentBonus("Evasion"); }
		}

		public static EquipmentBonus DamageReduction {
			get { return new EquipmentBonus("DamageReduction"); }
		}

		public static EquipmentBonus BonusGold {
			get { return new EquipmentBonus("BonusGold"); }
		}

		public static EquipmentBonus ExpMultiplierBonus {
			get { return new EquipmentBonus("ExpMultiplierBonus"); }
		}

		public static EquipmentBonus GameSpeed {
			get { return new EquipmentBonus("GameSpeed"); }
		}
	}

	/// <summary>
	/// Boss keys. Their order in the bosses list gives GetBossIndex, and DropArtifact takes one of
	/// these as its bossKey.
	/// </summary>
	public class Boss {

		private Boss(string value) { Value = value; }

		public string Value { get; set; }

		public static Boss Level100 {
			get { return new Boss("LEVEL_100"); }
		}

		public static Boss Level200 {
			get { return new Boss("LEVEL_200"); }
		}

		public static Boss Level300 {
			get { return new Boss("LEVEL_300"); }
		}

		public static Boss Level400 {
			get { return new Boss("LEVEL_400"); }
		}

		public static Boss Level500 {
			get { return new Boss("LEVEL_500"); }
		}

		public static Boss Level600 {
			get { return new Boss("LEVEL_600"); }
		}

		public static Boss Level700 {
			get { return new Boss("LEVEL_700"); }
		}

		public static Boss Level800 {
			get { return new Boss("LEVEL_800"); }
		}

		public static Boss Level900 {
			get { return new Boss("LEVEL_900"); }
		}

		public static Boss Level1000 {
			get { return new Boss("LEVEL_1000"); }
		}
	}

	/// <summary>
	/// Mastery upgrade keys. GetUpgradePrice and GetMaxUpgradeLevel find them through
	/// MAX_MASTERY_UPGRADE_LEVEL.
	/// </summary>
	public class MasteryUpgrade {

		private MasteryUpgrade(string value) { Value = value; }

		public string Value { get; set; }

		public static MasteryUpgrade PhysicalDamage {
			get { return new MasteryUpgrade("PHYSICAL_DAMAGE"); }
		}

		public static MasteryUpgrade MagicalDamage {
			get { return new MasteryUpgrade("MAGICAL_DAMAGE"); }
		}

		public static MasteryUpgrade MaxHp {
			get { return new MasteryUpgrade("MAX_HP"); }
		}

		public static MasteryUpgrade HpRegen {
			get { return new MasteryUpgrade("HP_REGEN"); }
		}

		public static MasteryUpgrade CriticalChance {
			get { return new MasteryUpgrade("CRITICAL_CHANCE"); }
		}

		public static MasteryUpgrade CriticalDamage {
			get { return new MasteryUpgrade("CRITICAL_DAMAGE"); }
		}

		public static MasteryUpgrade DamageReduction {
			get { return new MasteryUpgrade("DAMAGE_REDUCTION"); }
		}

		public static MasteryUpgrade Evasion {
			get { return new MasteryUpgrade("EVASION"); }
		}
	}

	/// <summary>
	/// Party upgrade keys. GetUpgradePrice and GetMaxUpgradeLevel find them through
	/// MAX_PARTY_UPGRADE_LEVEL, and the saved game stores levels under these strings.
	/// </summary>
	public class PartyUpgrade {

		private PartyUpgrade(string value) { Value = value; }

		public string Value { get; set; }

		public static PartyUpgrade ReloadButtonUpgrade {
			get { return new PartyUpgrade("RELOAD_BUTTON"); }
		}

		public static PartyUpgrade HeroPool {
			get { return new PartyUpgrade("HERO_POOL"); }
		}

		public static PartyUpgrade ExpMultiplierBonus {
			get { return new PartyUpgrade("EXP_MULTIPLIER_BONUS"); }
		}

		public static PartyUpgrade GoldBonus {
			get { return new PartyUpgrade("GOLD_BONUS"); }
		}

		public static PartyUpgrade CostReductionBonus {
			get { return new PartyUpgrade("COST_REDUCTION_BONUS"); }
		}

		public static PartyUpgrade OfflineGoldBonus {
			get { return new PartyUpgrade("OFFLINE_GOLD_BONUS"); }
		}

		public static PartyUpgrade GameSpeed {
			get { return new PartyUpgrade("GAME_SPEED"); }
		}

		public static PartyUpgrade HireAll {
			get { return new PartyUpgrade("HIRE_ALL"); }
		}

		public static PartyUpgrade SaveEquipment {
			get { return new PartyUpgrade("SAVE_EQUIPMENT"); }
		}

		public static PartyUpgrade AutoRestart {
			get { return new PartyUpgrade("AUTO_RESTART"); }
		}

		public static PartyUpgrade ConvertGoldToGem {
			get { return new PartyUpgrade("CONVERT_GOLD_TO_GEM"); }
		}

		public static PartyUpgrade ShardBonus {
			get { return new PartyUpgrade("SHARD_BONUS"); }
		}

		public static PartyUpgrade ShardFactory {
			get { return new PartyUpgrade("SHARD_FACTORY"); }
		}

		public static PartyUpgrade Warp {
			get { return new PartyUpgrade("WARP"); }
		}
	}

	/// <summary>
	/// Same wrapper pattern for gem pack keys, whose gem amounts sit in Values.
	/// </summary>
	public class GemPack {
		private GemPack(string value) { Value = value; }

		public string Value { get; set; }

		public static GemPack SuperLarge {
			get { return new GemPack("GEM_PACK_SUPER_LARGE"); }
		}

		public static GemPack Large {
			get { return new GemPack("GEM_PACK_LARGE"); }
		}

		public static GemPack Medium {
			get { return new GemPack("GEM_PACK_MEDIUM"); }
		}

		public static GemPack Small {
			get { return new GemPack("GEM_PACK_SMALL"); }
		}

		public static GemPack Tiny {
			get { return new GemPack("GEM_PACK_TINY"); }
		}
	}

	/// <summary>
	/// Same wrapper pattern for special shop keys; the free rewards tied to them sit in Values
	/// under Free Bundle.
	/// </summary>
	public class SpecialShop {
		private SpecialShop(string value) { Value = value; }

		public string Value { get; set; }

		public static SpecialShop UnlockRemoveAllAds {
			get { return new SpecialShop("UNLOCK_ALL_ADS"); }
		}

		public static SpecialShop UnlockAllHeroes {
			get { return new SpecialShop("UNLOCK_ALL_HEROES"); }
		}

		public static SpecialShop UnlockAllPartyUpgrades {
			get { return new SpecialShop("UNLOCK_ALL_PARTY_UPGRADES"); }
		}
	}

	/// <summary>
	/// Rune kinds. RUNE_NAME and RUNE_ENUM map each one, NONE included, to and from its RUNE_
	/// string.
	/// </summary>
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

	public static GameContants.RUNE_TYPE GetRuneTypeEnum(string runeType) {
		// Throws KeyNotFoundException for any string that is not one of the ten RUNE_ names.
		return RUNE_ENUM[runeType];
	}

	public static string GetRuneTypeString(GameContants.RUNE_TYPE runeType) {
		// Every enum value has an entry in RUNE_NAME, so this lookup can't fail for a defined
		// RUNE_TYPE.
		return RUNE_NAME[runeType];
	}

	public static GameContants.RUNE_TYPE GetRandomRuneType() {
		// Copies the keys on each call; the draw is uniform over all ten names, so RUNE_NONE comes
		// out one time in ten.
		List<string> runes = new List<string>(RUNE_ENUM.Keys);
		// The int overload of Range excludes runes.Count, which keeps the index inside the list.
		string type = runes[UnityEngine.Random.Range(0, runes.Count)];
		return RUNE_ENUM[type];
	}

	/// <summary>
	/// Order defines GetHeroIndex: Knight is 0 and Necromancer is 9. None and DruidProtector are
	/// not listed.
	/// </summary>
	private static readonly List<string> heroClasses = new List<string>() {
		GameContants.HeroClass.Knight.Value,
		GameContants.HeroClass.Thief.Value,
		GameContants.HeroClass.Priest.Value,
		GameContants.HeroClass.Archer.Value,
		GameContants.HeroClass.Wizard.Value,
		GameContants.HeroClass.Barbarian.Value,
		GameContants.HeroClass.Druid.Value,
		GameContants.HeroClass.Paladin.Value,
		GameContants.HeroClass.Templar.Value,
		GameContants.HeroClass.Necromancer.Value
	};

	/// <summary>
	/// One-based stat positions returned by GetBonusStatIndex. GameSpeed has no entry, so looking
	/// it up throws KeyNotFoundException.
	/// </summary>
	private static readonly Dictionary<string, int> EquipmentBonusIndices = new Dictionary<string, int>() {
		{ GameContants.EquipmentBonus.AttackDamage.Value, 1 },
		{ GameContants.EquipmentBonus.MaxHealth.Value, 2 },
		{ GameContants.EquipmentBonus.HealthRegen.Value, 3 },
		{ GameContants.EquipmentBonus.CriticalChance.Value, 4 },
		{ GameContants.EquipmentBonus.CriticalDamage.Value, 5 },
		{ GameContants.EquipmentBonus.LifeSteal.Value, 6 },
		{ GameContants.EquipmentBonus.Evasion.Value, 7 },
		{ GameContants.EquipmentBonus.DamageReduction.Value, 8 },
		{ GameContants.EquipmentBonus.BonusGold.Value, 9 },
		{ GameContants.EquipmentBonus.ExpMultiplierBonus.Value, 10 },
	};

	/// <summary>
	/// Bonus keys in display order. GetEquipmentBonuses hands out a copy, so callers can shuffle or
	/// trim it freely.
	/// </summary>
	private static readonly List<string> equipmentBonuses = new List<string>() {
		GameContants.EquipmentBonus.AttackDamage.Value,
		GameContants.EquipmentBonus.CriticalChance.Value,
		GameContants.EquipmentBonus.CriticalDamage.Value,
		GameContants.EquipmentBonus.LifeSteal.Value,
		GameContants.EquipmentBonus.MaxHealth.Value,
		GameContants.EquipmentBonus.HealthRegen.Value,
		GameContants.EquipmentBonus.Evasion.Value,
		GameContants.EquipmentBonus.DamageReduction.Value,
		GameContants.EquipmentBonus.BonusGold.Value,
		GameContants.EquipmentBonus.ExpMultiplierBonus.Value,
	};

	/// <summary>
	/// Ten boss keys in order, so GetBossIndex returns 0 for LEVEL_100 and 9 for LEVEL_1000.
	/// </summary>
	private static readonly List<string> bosses = new List<string>() {
		GameContants.Boss.Level100.Value,
		GameContants.Boss.Level200.Value,
		GameContants.Boss.Level300.Value,
		GameContants.Boss.Level400.Value,
		GameContants.Boss.Level500.Value,
		GameContants.Boss.Level600.Value,
		GameContants.Boss.Level700.Value,
		GameContants.Boss.Level800.Value,
		GameContants.Boss.Level900.Value,
		GameContants.Boss.Level1000.Value,
	};

	/// <summary>
	/// All fourteen party upgrade keys, returned as the same list object by GetAllParyUpgrades.
	/// </summary>
	private static readonly List<string> partyUpgradeKey = new List<string>() {
		GameContants.PartyUpgrade.ReloadButtonUpgrade.Value,
		GameContants.PartyUpgrade.HeroPool.Value,
		GameContants.PartyUpgrade.ExpMultiplierBonus.Value,
		GameContants.PartyUpgrade.GoldBonus.Value,
		GameContants.PartyUpgrade.CostReductionBonus.Value,
		GameContants.PartyUpgrade.OfflineGoldBonus.Value,
		GameContants.PartyUpgrade.GameSpeed.Value,
		GameContants.PartyUpgrade.HireAll.Value,
		GameContants.PartyUpgrade.SaveEquipment.Value,
		GameContants.PartyUpgrade.AutoRestart.Value,
		GameContants.PartyUpgrade.ConvertGoldToGem.Value,
		GameContants.PartyUpgrade.ShardBonus.Value,
		GameContants.PartyUpgrade.ShardFactory.Value,
		GameContants.PartyUpgrade.Warp.Value
	};
	/// <summary>
	/// Level cap per party upgrade. GetUpgradePrice also uses its keys to tell party upgrades apart
	/// from mastery ones, so a new party key needs an entry here to get a price.
	/// </summary>
	private static readonly Dictionary<string, int> MAX_PARTY_UPGRADE_LEVEL = new Dictionary<string, int>() {
		{ GameContants.PartyUpgrade.ReloadButtonUpgrade.Value, 1 },
		{ GameContants.PartyUpgrade.HeroPool.Value, 5 },
		{ GameContants.PartyUpgrade.ExpMultiplierBonus.Value, 10 },
		{ GameContants.PartyUpgrade.GoldBonus.Value, 10 },
		{ GameContants.PartyUpgrade.CostReductionBonus.Value, 10 },
		{ GameContants.PartyUpgrade.OfflineGoldBonus.Value, 10 },
		{ GameContants.PartyUpgrade.GameSpeed.Value, 1 },
		{ GameContants.PartyUpgrade.HireAll.Value, 1 },
		{ GameContants.PartyUpgrade.SaveEquipment.Value, 1 },
		{ GameContants.PartyUpgrade.AutoRestart.Value, 1 },
		{ GameContants.PartyUpgrade.ConvertGoldToGem.Value, 1 },
		{ GameContants.PartyUpgrade.ShardBonus.Value, 10 },
		{ GameContants.PartyUpgrade.ShardFactory.Value, 1 },
		{ GameContants.PartyUpgrade.Warp.Value, 1 },
	};
	/// <summary>
	/// Level cap per mastery upgrade. long.MaxValue leaves damage and health with no practical cap,
	/// while the percent stats stop at 20, 50 or 100.
	/// </summary>
	private static readonly Dictionary<string, long> MAX_MASTERY_UPGRADE_LEVEL = new Dictionary<string, long>() {
		{ GameContants.MasteryUpgrade.PhysicalDamage.Value, long.MaxValue },
		{ GameContants.MasteryUpgrade.MagicalDamage.Value, long.MaxValue },
		{ GameContants.MasteryUpgrade.MaxHp.Value, long.MaxValue },
		{ GameContants.MasteryUpgrade.HpRegen.Value, 100 },
		{ GameContants.MasteryUpgrade.CriticalChance.Value, 20},
		{ GameContants.MasteryUpgrade.CriticalDamage.Value, 50 },
		{ GameContants.MasteryUpgrade.DamageReduction.Value, 20 },
		{ GameContants.MasteryUpgrade.Evasion.Value, 20 },
	};

	/// <summary>
	/// These names must stay declared above RUNE_NAME and RUNE_ENUM: static initializers run in
	/// text order, so moving the maps above them would leave RUNE_NAME with null values and make
	/// RUNE_ENUM throw on its null keys.
	/// </summary>
	private static string NAME_RUNE_DMG = "RUNE_DMG";
	private static string NAME_RUNE_HP = "RUNE_HP";
	private static string NAME_RUNE_CRIT = "RUNE_CRIT";
	private static string NAME_RUNE_CRIT_DMG = "RUNE_CRIT_DMG";
	private static string NAME_RUNE_EVA = "RUNE_EVA";
	private static string NAME_RUNE_EXP = "RUNE_EXP";
	private static string NAME_RUNE_GOLD = "RUNE_GOLD";
	private static string NAME_RUNE_HP_REG = "RUNE_HP_REG";
	private static string NAME_RUNE_DMG_RED = "RUNE_DMG_RED";
	private static string NAME_RUNE_NONE = "RUNE_NONE";

	/// <summary>
	/// Enum-to-name map, the exact inverse of RUNE_ENUM below; both must change together.
	/// </summary>
	public static readonly Dictionary<GameContants.RUNE_TYPE, string> RUNE_NAME = new Dictionary<RUNE_TYPE, string> {
		{ GameContants.RUNE_TYPE.DMG, NAME_RUNE_DMG},
		{ GameContants.RUNE_TYPE.CRIT, NAME_RUNE_CRIT},
		{ GameContants.RUNE_TYPE.CRIT_DMG, NAME_RUNE_CRIT_DMG},
		{ GameContants.RUNE_TYPE.HP, NAME_RUNE_HP},
		{ GameContants.RUNE_TYPE.HP_REG, NAME_RUNE_HP_REG},
		{ GameContants.RUNE_TYPE.DMG_RED, NAME_RUNE_DMG_RED},
		{ GameContants.RUNE_TYPE.EVA, NAME_RUNE_EVA},
		{ GameContants.RUNE_TYPE.EXP, NAME_RUNE_EXP},
		{ GameContants.RUNE_TYPE.GOLD, NAME_RUNE_GOLD},
		{ GameContants.RUNE_TYPE.NONE, NAME_RUNE_NONE}
	};

	public static readonly Dictionary<string, GameContants.RUNE_TYPE> RUNE_ENUM = new Dictionary<string, RUNE_TYPE> {
		{ NAME_RUNE_DMG, GameContants.RUNE_TYPE.DMG},
		{ NAME_RUNE_CRIT, GameContants.RUNE_TYPE.CRIT},
		{ NAME_RUNE_CRIT_DMG, GameContants.RUNE_TYPE.CRIT_DMG},
		{ NAME_RUNE_HP, GameContants.RUNE_TYPE.HP},
		{ NAME_RUNE_HP_REG, GameContants.RUNE_TYPE.HP_REG},
		{ NAME_RUNE_DMG_RED, GameContants.RUNE_TYPE.DMG_RED},
		{ NAME_RUNE_EVA, GameContants.RUNE_TYPE.EVA},
		{ NAME_RUNE_EXP, GameContants.RUNE_TYPE.EXP},
		{ NAME_RUNE_GOLD, GameContants.RUNE_TYPE.GOLD},
		{ NAME_RUNE_NONE, GameContants.RUNE_TYPE.NONE}
	};

	public static List<double> expTable = new List<double>();

	public static List<int> runePrices = new List<int>();

	/// <summary>
	/// Filled by Init with 100 entries, one per level from 1 to 100.
	/// </summary>
	private static List<long> upgradeHeroPrices = new List<long>();

	/// <summary>
	/// Filled by Init with ten entries, index 0 holding the time for the first level.
	/// </summary>
	private static List<int> skillLearningTime = new List<int>();

	private static Dictionary<int, List<int>> hirePrices = new Dictionary<int, List<int>>();

	/// <summary>
	/// Appends to the tables without clearing them, so every call adds another set of entries; it
	/// has to run once before GetLearningSkillTime.
	/// </summary>
	public static void Init() {
		for(int i = 1; i <= 20; ++i) {
			// Starts at 30 and grows with the base-1.05 logarithm of i: i = 1 gives 30, i = 2
			// gives 44, and i = 20 gives 91.
			upgradeHeroPrices.Add((long)(30 + System.Math.Log(i, 1.05d)));
		}
		for(int i = 21; i <= 100; ++i) {
			// From level 21 on, each entry multiplies the previous one by i^0.05, e.g. 91 *
			// 21^0.05 = 105.9, truncated to 105.
			long lastValue = upgradeHeroPrices[upgradeHeroPrices.Count - 1];
			upgradeHeroPrices.Add((long)(lastValue * System.Math.Pow(i, 0.05d)));
		}

		for(int i = 1; i <= 10; ++i) {
			// Quadratic times: 20, 80, 180 and so on up to 2000 for the tenth entry.
			skillLearningTime.Add((int)(20 * System.Math.Pow(i, 2)));
		}
	}

	public static int GetTutorialIndex(string tutorialName) {
		// Returns -1 for a key that is not in tutorialList.
		return tutorialList.IndexOf(tutorialName);
	}

	public static List<string> GetAllParyUpgrades() {
		// Returns the shared list itself, not a copy, so changing it changes the keys every caller
		// sees.
		return partyUpgradeKey;
	}

	public static List<string> GetAllHeroClass() {
		// Also the shared list itself; callers must not change it.
		return heroClasses;
	}

	public static int GetHeroIndex(string heroClass) {
		// Returns -1 for None, DruidProtector or any unknown key.
		return heroClasses.IndexOf(heroClass);
	}

	public static List<string> GetBossList() {
		return bosses;
	}

	public static int GetBossIndex(string bossName) {
		// Returns -1 for any key not in bosses.
		return bosses.IndexOf(bossName);
	}

	public static int GetUnlockHeroGemPrice(string heroClass) {
		// Any class not listed as tier 2 or 3 counts as tier 1, so unknown keys get the tier 1 gem
		// price.
		int tier = GetHeroTierLevel(heroClass);
		if(tier == 1) {
			return GameContants.Values.UNLOCK_HERO_TIER_1_GEM_PRICE;
		}else if(tier == 2) {
			return GameContants.Values.UNLOCK_HERO_TIER_2_GEM_PRICE;
		}else {
			return GameContants.Values.UNLOCK_HERO_TIER_3_GEM_PRICE;
		}
	}

	public static float GetValueConstant(float constant) {
		// Shortens a timing by the current game speed bonus, e.g. 0.15 seconds with a bonus of 2.0
		// becomes 0.15 / 3 = 0.05. It reads whatever UpdateGameSpeedBonus last stored.
		return constant / (1f + GameContants.Values.GAME_SPEED_BONUS);
	}

	/// <summary>
	/// Rebuilds the global exp bonus from the saved game and refills the per-class map from the
	/// given heroes; GetExpMultiplierOfEachClass depends on it having run with the current party.
	/// </summary>
	public static void UpdateExpMultiplierBonus(List<Hero> heroes) {
		GameContants.Values.EXP_MULTIPLIER_BONUS = 0;
		long upgradeLevel = GameDataManager.Instance.GetNewSavedGame().GetUpgradeLevel(GameContants.PartyUpgrade.ExpMultiplierBonus.Value);
		// GetUpgradeLevel returns a long that is cast to int for the 0.5-per-level formula, so
		// level 4 gives 2.
		GameContants.Values.EXP_MULTIPLIER_BONUS = (float)GetExpMultiplierBonusValue((int)upgradeLevel);
		if(GameDataManager.Instance.GetNewSavedGame().IsFreeExpBuffAvailable()) {
			// Assigns rather than adds, so while the free exp buff is active the bonus is 1 no
			// matter what the upgrade level is.
			GameContants.Values.EXP_MULTIPLIER_BONUS = GameContants.Values.EXP_MULTIPLIER_FROM_FREE_BUFF / 100;
		}

		// A new map each call, so classes no longer in the party drop out.
		expMultiplierOfEachHero = new Dictionary<string, float>();

		foreach(Hero hero in heroes) {
			string heroClass = hero.heroClass;
			// Heroes of the same class add up, e.g. two Wizards with 10 and 15 give WIZARD a total
			// of 25.
			if(expMultiplierOfEachHero.ContainsKey(hero.heroClass)) {
				expMultiplierOfEachHero[heroClass] += hero.currentStats.expMultiplierBonus.Max;
			}else {
				expMultiplierOfEachHero[heroClass] = hero.currentStats.expMultiplierBonus.Max;
			}
		}

		foreach(KeyValuePair<string, float> kvp in expMultiplierOfEachHero) {
			Debug.Log(string.Format("hero: {0}, exp mul: {1}", kvp.Key, kvp.Value));
		}

		Debug.Log("totalExpMultiplier: " + GameContants.Values.EXP_MULTIPLIER_BONUS);
	}

	public static float GetExpMultiplierOfEachClass(string heroClass) {
		// Converts the stored percent to a fraction, 25 giving 0.25. Throws KeyNotFoundException
		// for a class that had no hero at the last update.
		return expMultiplierOfEachHero[heroClass] / 100f;
	}

	/// <summary>
	/// gameSpeedFromHeroStats is a percent; it is divided by 100 before it is added to the upgrade
	/// value.
	/// </summary>
	public static void UpdateGameSpeedBonus(float gameSpeedFromHeroStats) {
		GameContants.Values.GAME_SPEED_BONUS = 0;
		long upgradeLevel = GameDataManager.Instance.GetNewSavedGame().GetUpgradeLevel(GameContants.PartyUpgrade.GameSpeed.Value);
		// Example: upgrade level 1 and 20 percent from heroes give 2.5 + 0.2 = 2.7, and the free
		// buff below adds 1 for 3.7.
		GameContants.Values.GAME_SPEED_BONUS = (float)GetGameSpeedValue((int)upgradeLevel) + gameSpeedFromHeroStats / 100f;
		if(GameDataManager.Instance.GetNewSavedGame().IsFreeGameSpeedBuffAvailable()) {
			GameContants.Values.GAME_SPEED_BONUS += GameContants.Values.MAX_GAME_SPEED_FROM_FREE_BUFF / 100f;
		}

		Debug.Log("totalGameSpeed: " + GameContants.Values.GAME_SPEED_BONUS);
	}

	/// <summary>
	/// Assumes the free buff's 1.0 is part of GAME_SPEED_BONUS: it takes it off, then adds it back
	/// while IsFreeBuffAvailable still reports true.
	/// </summary>
	public static void UpdateGameSpeedExpiredFromFreeBuff() {
		GameContants.Values.GAME_SPEED_BONUS -= GameContants.Values.MAX_GAME_SPEED_FROM_FREE_BUFF / 100f;
		if(GameDataManager.Instance.GetNewSavedGame().IsFreeBuffAvailable()) {
			GameContants.Values.GAME_SPEED_BONUS += GameContants.Values.MAX_GAME_SPEED_FROM_FREE_BUFF / 100f;
		}
	}

	/// <summary>
	/// bonusGold is added as given, with no division by 100, unlike the hero game speed value in
	/// UpdateGameSpeedBonus.
	/// </summary>
	public static void UpdateBonusGold(float bonusGold) {
		GameContants.Values.BONUS_GOLD = 0;
		if(GameDataManager.Instance.GetNewSavedGame().IsFreeGoldBuffAvailable()) {
			// Free buff first, so the upgrade and hero bonus below are added on top of it: level 2
			// plus 0.3 from heroes gives 1 + 1 + 0.3 = 2.3.
			GameContants.Values.BONUS_GOLD = GameContants.Values.GOLD_BONUS_FROM_FREE_BUFF / 100;
		}
		long upgradeLevel = GameDataManager.Instance.GetNewSavedGame().GetUpgradeLevel(GameContants.PartyUpgrade.GoldBonus.Value);
		GameContants.Values.BONUS_GOLD += (float)GetGoldBonusValue((int)upgradeLevel) + bonusGold;

		Debug.Log("bonus gold:" + GameContants.Values.BONUS_GOLD);
	}

	public static int GetMinGoldForUnlockPartyUpgradeTutorial() {
		// Fixed gold target of 150.
		return 150;
	}

	public static int GetWarpPrice(int floor) {
		// One unit per floor skipped, so warping to floor 1 costs 0 and to floor 50 costs 49.
		return floor - 1;
	}

	public static int GetReloadPrice(int reloadCount, int floor) {
		// Integer division groups floors by ten: floors 0 to 9 give 1, floor 25 gives 3.
		int floorTimeMultiplier = floor / 10 + 1;
		int startingPrice = 15 * floorTimeMultiplier;
		// Each earlier reload adds half the starting price, truncated. Floor 25 with 3 reloads: 45
		// + (int)67.5 = 112.
		int realPrice = startingPrice + (int)(0.5 * reloadCount * startingPrice);
		return realPrice;
	}

	public static int GetMasteryPointForUpgradeSkill(int skillLevel) {
		// Cubic growth: level 1 needs 7 points, level 2 needs 56, level 5 needs 875.
		return (int)System.Math.Ceiling(7 * System.Math.Pow(skillLevel, 3));
	}

	public static int GetLearningSkillTime(int skillLevel) {
		// Reads the table filled by Init, so level 0 gives 20 and level 9 gives 2000; level 10 or
		// more throws ArgumentOutOfRangeException.
		return skillLearningTime[skillLevel];
	}

	/// <summary>
	/// Applies the CostReductionBonus party upgrade to a price: a flat cut of 5 + level, then a cut
	/// of 4.5 percent per level taken from the original price, not from the price after the flat
	/// cut.
	/// </summary>
	private static long GetReductionPrice(long originalPrice) {
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		int partyUpgradeLevel = (int)savedGame.GetUpgradeLevel(GameContants.PartyUpgrade.CostReductionBonus.Value);
		double percentage = GetCostRecudtionValue(partyUpgradeLevel);
		long priceAfterFlatReduction = originalPrice - GetFlatCostRecudtionValue(partyUpgradeLevel);
		// Level 2 on 1000: 1000 - 7 - (long)(1000 * 0.09) = 903. On 40 at level 1: 40 - 6 - 1 =
		// 33.
		long finalPrice = priceAfterFlatReduction - (long)(originalPrice * percentage);
		if(finalPrice < 0) {
			// Small prices can go below zero after both cuts, so the result is clamped at 0.
			finalPrice = 0;
		}
		return finalPrice;
	}

	public static long GetHirePrice(string heroClass, int level) {
		// String == compares by value in C#, so any string equal to KNIGHT is free.
		if(heroClass == GameContants.HeroClass.Knight.Value) {
			return 0; //Free
		}

		int tier = GetHeroTierLevel(heroClass);
		// The division runs in double before the ceiling: tier 2 at level 4 gives 4^1.5 / 5 = 1.6,
		// ceiling 2, price 10 * 2 * 2 = 40; tier 1 at level 10 gives 70.
		long price = 10 * tier * (long)(System.Math.Ceiling(System.Math.Pow(level, 1.5d) / 5));
		return GetReductionPrice(price);
	}

	public static long GetHeroUpgradePrice(int level) {
		// Truncated after the power: level 4 gives 18 * 8 = 144 before the cost reduction.
		long price = (long)(18 * System.Math.Pow(level, 1.5d));
		return GetReductionPrice(price);
	}

	public static int GetHeroTierLevel(string heroClass) {
		int level = 1;
		// Tier 2 classes; the tier 3 check below runs afterwards, and any other key stays at tier
		// 1. A null key throws NullReferenceException.
		if(heroClass.Equals(GameContants.HeroClass.Barbarian.Value)
			|| heroClass.Equals(GameContants.HeroClass.Druid.Value)
			|| heroClass.Equals(GameContants.HeroClass.Paladin.Value)) {
			level = 2;
		}
		if(heroClass.Equals(GameContants.HeroClass.Templar.Value)
			|| heroClass.Equals(GameContants.HeroClass.Necromancer.Value)) {
			level = 3;
		}

		return level;
	}

	/// <summary>
	/// Returns the base gold only; the bonus part goes straight into the save through
	/// ModifyBonusGold and is not in the return value.
	/// </summary>
	public static int GetGoldDrop(int floor) {
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		int rand = UnityEngine.Random.Range(GameContants.Values.MIN_GOLD_DROP, GameContants.Values.MAX_GOLD_DROP);
		// Grows with floor^0.3: a roll of 30 on floor 32 gives 30 * 2.83 = 84.8, floored to 84.
		int gold = (int)System.Math.Floor(rand * System.Math.Pow(floor, 0.3f));
		// Uses the BONUS_GOLD that UpdateBonusGold last stored; with 1.5 the bonus for 84 gold is
		// 126.
		int bonusGold = (int)System.Math.Floor(gold * GameContants.Values.BONUS_GOLD);
		savedGame.ModifyBonusGold(bonusGold);
		return gold;
	}

	public static long GetExpDrop(int monsterLevel) {
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		int currentUniverse = savedGame.currentUniverse;
		// Floored after scaling by monsterLevel^0.15: level 6 gives 54 * 1.31 = 70.6, so 70.
		long baseExp = (long)System.Math.Floor(GameContants.Values.BASE_EXP_DROP * System.Math.Pow(monsterLevel, 0.15f));
		// Universe 1 gets no increase. For universe 2 the 70 above gains (long)(70 * 0.35) = 24,
		// giving 94.
		if(currentUniverse > 1) {
			baseExp += (long)(baseExp * GameContants.Values.BASE_EXP_INCREASE * (currentUniverse - 1));
		}
		return baseExp;
	}

	/// <summary>
	/// Returns the base shards only; the ShardBonus part is written into the save through
	/// ModifyBonusShard.
	/// </summary>
	public static int GetShardDrop(int floor, bool isBoss) {
		// Integer division, so floors below 10 drop no shards and floor 37 drops 3.
		int shardAmount = floor / 10;
		if(isBoss) {
			// Bosses drop five times as much: floor 37 gives 15, and ShardBonus level 4 (0.6)
			// records 9 more as bonus.
			shardAmount *= 5;
		}
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		int shardBonusUpgradeLevel = (int)savedGame.GetUpgradeLevel(GameContants.PartyUpgrade.ShardBonus.Value);
		double bonus = GetShardBonusValue(shardBonusUpgradeLevel);
		int bonusShard = (int)System.Math.Floor(shardAmount * bonus);
		savedGame.ModifyBonusShard(bonusShard);
		return shardAmount;
	}

	public static long GetExpForLevelUp(int level) {
		// Every tenth level uses the steeper exponent, so it costs more than the level after it:
		// level 10 needs 4466 exp while level 11 needs 2546.
		float exponent = (level % 10 == 0) ? 1.65f : 1.35f;
		return (long)System.Math.Floor(GameContants.Values.BASE_EXP_LEVEL_UP * System.Math.Pow(level, exponent));
	}

	public static float GetExpMultiplierBonusForRebirth(int level) {
		// Counts finished blocks of REBIRTH_LEVEL past the first. Level 10 gives 0 and a bonus of
		// 5; below level 10 it gives -1 and a bonus of -5.
		int extraBlocks = (level / GameContants.Values.REBIRTH_LEVEL) - 1;
		return GameContants.Values.BASE_EXP_MULTIPLIER_PER_REBIRTH_BONUS + (extraBlocks * GameContants.Values.EXP_MULTIPLIER_PER_REBIRTH_BONUS);
	}

	public static long GetExpMultiplierBonusForRebirthCount(int level) {
		// Same count as above on its own: level 30 gives 2.
		return (level / GameContants.Values.REBIRTH_LEVEL) - 1;
	}

	/**
	* first drop is boss first kill
	*/
	public static int DropArtifact(string bossKey, bool isFirstDrop) {
		// Drops one artifact the boss still has locked and unlocks it in the save; returns its
		// index, or -1 when nothing dropped or none are left.
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		List<bool> artifacts = savedGame.GetArtifactList(bossKey);
		List<int> availableArtifactIndex = new List<int>();
		int randomIndex = -1;
		// Collects the indices still false, i.e. locked; an empty list from the save skips the
		// roll and returns -1.
		for(int i=0; i != artifacts.Count; ++i) {
			if(!artifacts[i]) {
				availableArtifactIndex.Add(i);
			}
		}
		if(availableArtifactIndex.Count > 0) {
			// The roll still happens on a first kill, but isFirstDrop forces the drop regardless
			// of its value.
			int dropPercent = UnityEngine.Random.Range(1, 101);
			if(dropPercent <= GameContants.Values.ARTIFACT_DROP_RATE || isFirstDrop) {
				// Picks uniformly among the locked artifacts, so repeated drops never give the
				// same one twice.
				randomIndex = availableArtifactIndex[UnityEngine.Random.Range(0, availableArtifactIndex.Count)];
				savedGame.UnlockArtifact(bossKey, randomIndex);
				Debug.Log(string.Format("drop artifact, index: {0}, percent: {1}", randomIndex, dropPercent));
			}else {
				Debug.Log(string.Format("don't drop artifact, index: {0}, percent: {1}", randomIndex, dropPercent));
			}
		}

		return randomIndex;
	}

	/// <summary>
	/// Prices the next level: level is the current one and is raised by one before the formulas.
	/// </summary>
	public static long GetUpgradePrice(string type, long level) {
		long price = 0;
		// Example: HeroPool at current level 1 becomes 2, and 500 * 2^2 = 2000.
		level++;
		// Party keys are checked first; every one of the fourteen keys matches exactly one branch
		// below.
		if(MAX_PARTY_UPGRADE_LEVEL.ContainsKey(type)) {
			if(type.Equals(GameContants.PartyUpgrade.ReloadButtonUpgrade.Value)) {
				price = 150;
			}
			if(type.Equals(GameContants.PartyUpgrade.HeroPool.Value)) {
				price = (long)System.Math.Floor(500 * System.Math.Pow(level, 2));
			}
			if(type.Equals(GameContants.PartyUpgrade.CostReductionBonus.Value)) {
				price = (long)System.Math.Floor(1000 * System.Math.Pow(level, 2));
			}
			if(type.Equals(GameContants.PartyUpgrade.GoldBonus.Value)) {
				// Steeper 2.5 power curve: current level 3 becomes 4, and 2000 * 32 = 64000.
				price = (long)System.Math.Floor(2000 * System.Math.Pow(level, 2.5d));
			}
			if(type.Equals(GameContants.PartyUpgrade.ExpMultiplierBonus.Value)) {
				price = (long)System.Math.Floor(2000 * System.Math.Pow(level, 2.5d));
			}
			if(type.Equals(GameContants.PartyUpgrade.OfflineGoldBonus.Value) || type.Equals(GameContants.PartyUpgrade.ShardBonus.Value)) {
				// Current level 1 becomes 2, and 2500 * 2^2.5 = 14142.
				price = (long)System.Math.Floor(2500 * System.Math.Pow(level, 2.5d));
			}
			if(type.Equals(GameContants.PartyUpgrade.HireAll.Value)) {
				// One-time upgrades with a fixed price; the level plays no part.
				price = 500000;
			}
			if(type.Equals(GameContants.PartyUpgrade.AutoRestart.Value)) {
				price = 1000000;
			}
			if(type.Equals(GameContants.PartyUpgrade.ShardFactory.Value)) {
				price = 1500000;
			}
			if(type.Equals(GameContants.PartyUpgrade.Warp.Value)) {
				price = 2500000;
			}
			if(type.Equals(GameContants.PartyUpgrade.SaveEquipment.Value)) {
				price = 3500000;
			}
			if(type.Equals(GameContants.PartyUpgrade.GameSpeed.Value)) {
				price = 4500000;
			}
			if(type.Equals(GameContants.PartyUpgrade.ConvertGoldToGem.Value)) {
				price = 5500000;
			}
		}else if(MAX_MASTERY_UPGRADE_LEVEL.ContainsKey(type)) {
			// Mastery levels cost 1.3 to the power of the next level: current 0 costs 1, current 9
			// costs (long)13.79 = 13.
			price = (long)System.Math.Floor(System.Math.Pow(1.3, level));
		}else {
			// Any unknown key costs 1.
			price = 1;
		}
		return price;
	}

	public static long GetMaxUpgradeLevel(string type) {
		// Returns -1 for a key that is neither a party nor a mastery upgrade.
		if(MAX_PARTY_UPGRADE_LEVEL.ContainsKey(type)) {
			return MAX_PARTY_UPGRADE_LEVEL[type];
		}else if(MAX_MASTERY_UPGRADE_LEVEL.ContainsKey(type)) {
			return MAX_MASTERY_UPGRADE_LEVEL[type];
		}
		return -1;
	}

	public static int GetMaxHeroSkillLevel() {
		return GameContants.Values.MAX_SKILL_LEVEL;
	}

	public static int GetPartySlotValue(int level) {
		// Defined for levels 0 to 4 only; any other level throws ArgumentOutOfRangeException.
		List<int> values = new List<int>() { 0, 1, 2, 3, 4 };
		return values[level];
	}

	public static int GetHeroPoolValue(int level) {
		// Covers HeroPool levels 0 to 5, its cap, with the last level jumping from 4 to 6.
		List<int> values = new List<int>() { 0, 1, 2, 3, 4, 6 };
		return values[level];
	}

	public static double GetGoldBonusValue(int level) {
		// A fraction: 0.5 per level, so the level 10 cap gives 5.0, which UpdateBonusGold adds to
		// BONUS_GOLD.
		return 0.5 * level;
	}

	public static double GetExpMultiplierBonusValue(int level) {
		// Same 0.5 per level; UpdateExpMultiplierBonus stores it in EXP_MULTIPLIER_BONUS.
		return 0.5 * level;
	}

	public static double GetShardBonusValue(int level) {
		// 0.15 per level, so the level 10 cap gives 1.5 times the base shards as bonus.
		return 0.15 * level;
	}

	public static bool IsGoldBonusUnlocked() {
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		int partyUpgradeLevel = (int)savedGame.GetUpgradeLevel(GameContants.PartyUpgrade.GoldBonus.Value);
		return partyUpgradeLevel > 0;
	}

	public static double GetGoldBonusFromVideoRewardValue(int level) {
		// Always 0.85; the level argument is not used.
		return 0.85;
	}

	public static long GetFinalGoldBonusFromVideo(long originalGold) {
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		int partyUpgradeLevel = (int)savedGame.GetUpgradeLevel(GameContants.PartyUpgrade.GoldBonus.Value);
		// Reads the GoldBonus level only to pass it on; 1000 gold gives 850.
		return (long)(originalGold * GetGoldBonusFromVideoRewardValue(partyUpgradeLevel));
	}

	public static int GetFlatCostRecudtionValue(int level) {
		// Level 0 means the upgrade is not bought, so there is no flat cut; from level 1 the cut
		// is 5 + level, 6 to 15 over levels 1 to 10.
		if(level == 0) {
			return 0;
		}
		return 5 + level;
	}

	public static double GetCostRecudtionValue(int level) {
		// 4.5 percent per level, up to 45 percent at the level 10 cap.
		return 0.045 * level;
	}

	public static long GetOfflineGoldBonusValue(int level) {
		// Gold per offline minute: 250 per level.
		return 250 * level;
	}

	public static long GetTotalGoldFromOfflineBonus(int offlineGoldLevel, int minute) {
		// Example: level 2 for 30 minutes gives 500 * 30 = 15000.
		return GetOfflineGoldBonusValue(offlineGoldLevel) * minute;
	}

	public static long GetGoldFactoryLimit(int level) {
		return Values.BASED_GOLD_FACTORY * level;
	}

	public static long GetGoldFactoryLimit() {
		// Same cap as GetGoldFactoryLimit(int), reading the OfflineGoldBonus level from the save;
		// level 0 gives 0.
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		long goldFactoryLevel = savedGame.GetUpgradeLevel(GameContants.PartyUpgrade.OfflineGoldBonus.Value);
		return Values.BASED_GOLD_FACTORY * goldFactoryLevel;
	}

	/// <summary>
	/// Gold earned since the saved factory time at 250 per level per minute, capped at the factory
	/// limit.
	/// </summary>
	public static long GetGoldFromFactory() {
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		long goldFactoryLevel = savedGame.GetUpgradeLevel(GameContants.PartyUpgrade.OfflineGoldBonus.Value);
		long goldPerMinute = GetOfflineGoldBonusValue((int)goldFactoryLevel);
		DateTime goldFactoryTime = savedGame.GetGoldFactoryTime();
		// Uses local DateTime.Now against the saved time, so the result depends on the device
		// clock.
		TimeSpan elapsed = System.DateTime.Now.Subtract(goldFactoryTime);
		Debug.Log("TotalMinutes: " + elapsed.TotalMinutes);
		// Truncates to whole minutes before multiplying: 12.9 minutes count as 12.
		long gold = ((int)elapsed.TotalMinutes) * goldPerMinute;
		long limit = GetGoldFactoryLimit();
		// At level 2 the rate is 500 per minute and the cap 20000, so the cap is reached after 40
		// minutes.
		if(gold > limit) {
			gold = limit;
		}
		return gold;
	}

	public static double GetGameSpeedValue(int level) {
		// 2.5 per level; GameSpeed is capped at level 1, so the upgrade gives 2.5.
		return 2.5 * level;
	}

	public static int GetHeroUnlockPriceValue(string heroClass) {
		int tier = GetHeroTierLevel(heroClass);
		// Quadratic in tier: 7500, 30000 and 67500 for tiers 1, 2 and 3.
		return (int)(7500 * System.Math.Pow(tier, 2));
	}

	public static int GetHeroUpgradePriceValue(long level) {
		// Exponential: level 5 gives 10 * 1.35^5 = 44.8, floored to 44.
		return (int)System.Math.Floor(10 * System.Math.Pow(1.35d, level));
	}

	public static int GetSkillPointForLevel(int level) {
		// One point per full REBIRTH_LEVEL block: level 35 gives 3.
		return level / GameContants.Values.REBIRTH_LEVEL;
	}

	public static int GetSkillPointForLevelUpSkill(int level, bool isLastSkill) {
		int sp = level;
		if(isLastSkill) {
			// The last skill costs double: level 4 costs 8 when it is the last skill.
			sp *= 2;
		}
		return sp;
	}

	/// <summary>
	/// Leaves the remainder after whole blocks of REBIRTH_LEVEL, clamped to at least 1: level 35
	/// becomes 5, level 40 becomes 1.
	/// </summary>
	public static int SubtractHeroLevelBeforeExchangeSkillPoint(int currentLevel) {
		int fullBlocks = currentLevel / GameContants.Values.REBIRTH_LEVEL;
		Debug.Log("mod: " + fullBlocks);
		int levelsInFullBlocks = GameContants.Values.REBIRTH_LEVEL * fullBlocks;
		int newLevel = currentLevel - levelsInFullBlocks;
		if(newLevel <= 0) {
			newLevel = 1;
		}
		return newLevel;
	}

	public static double GetHpUpgradeValue(long level) {
		// Linear upgrade values; only health (5) and critical damage (2 below) use a step other
		// than 1.
		return 5 * level;
	}

	public static double GetHpRegenUpgradeValue(long level) {
		return 1 * level;
	}

	public static double GetPhysicalDamageUpgradeValue(long level) {
		return 1 * level;
	}

	public static double GetMagicalDamageUpgradeValue(long level) {
		return 1 * level;
	}

	public static double GetCriticalUpgradeValue(long level) {
		return 1 * level;
	}

	public static double GetCriticalDamageUpgradeValue(long level) {
		return 2 * level;
	}

	public static double GetDamageReductionUpgradeValue(long level) {
		return 1 * level;
	}

	public static double GetEvasionUpgrade(long level) {
		return 1 * level;
	}

	public static int GetEquipmentPrice(int index, string equipmentSubType) {
		if(equipmentSubType.Equals(GameContants.EquipmentSubType.Ring.Value)) {
			// Rings cost twice a weapon at the same index; index 3 gives 1000 * 3.05 = 3048 for a
			// ring and 1524 for a weapon.
			return (int)(1000 * System.Math.Pow(1.45, index));
		}
		return (int)(500 * System.Math.Pow(1.45, index));
	}

	public static long GetShardForUpgrade(int toLevel) {
		// Math.Round with its default midpoint rule: level 10 gives 10^1.3 = 19.95, rounded to 20.
		return (long)(System.Math.Round(System.Math.Pow(toLevel, 1.3d)));
	}

	public static int GetLegendaryEquipmentPrice(int index) {
		// Four times the weapon curve of GetEquipmentPrice: index 0 gives 2000.
		return (int)(2000 * System.Math.Pow(1.45, index));
	}
	
	public static long GetMysteriousChestGoldPrice(int rank, bool isRing) {
		// Shifts rank to start at 1, so rank 0 isn't priced at zero by the powers below.
		rank++;

		// Base price per chest: 3000 for rings, 450 for weapons.
		long basePrice = isRing ? 3000 : 450;
		// Rings always use exponent 3.2; the branch below reassigns it for weapons only.
		int rankMultiplier = (int)(System.Math.Pow(rank, 3.2));
		if(!isRing) {
			// Weapon exponent steps up by band of five ranks: 3.2 up to rank 5, then 3.3, 3.4, and
			// 3.5 past 15.
			if(rank <= 5) {
				rankMultiplier = (int)System.Math.Pow(rank, 3.2);
			}else if(rank > 5 && rank <= 10) {
				rankMultiplier = (int)System.Math.Pow(rank, 3.3);
			}else if(rank > 10 && rank <= 15) {
				rankMultiplier = (int)System.Math.Pow(rank, 3.4);
			}else {
				rankMultiplier = (int)System.Math.Pow(rank, 3.5);
			}
		}
		
		// Rank 1 becomes 2, and 2^3.2 = 9.19 truncates to 9: a weapon chest costs 4050 and a ring
		// chest 27000 before the cost reduction.
		long finalPrice = basePrice * rankMultiplier;

		return GetReductionPrice(finalPrice);
	}

	public static int GetMysteriousChestGemPrice(int rank, bool isRing) {
		// Linear gem prices on the shifted rank: rank 0 costs 20 for a weapon and 30 for a ring,
		// rank 4 costs 60 and 90.
		rank++;
		if(!isRing) {
			return 10 + (rank * 10);
		}
		return 15 + (rank * 15);
	}

	public static string NumberToString(double valueToConvert) {
		// Rounds up first, so 999.2 prints as 1000 and gets a suffix.
		valueToConvert = System.Math.Ceiling(valueToConvert);
		List<string> units = new List<string>() { "K", "M", "B", "T", "QA", "QI" };

		if(valueToConvert < 1000) {
			// Values under 1000 print as whole numbers with no suffix.
			return string.Empty + valueToConvert;
		}

		// Picks the power of 1000 from the logarithm: 1500 gives 1, so 1.50K; 2345678 gives 2, so
		// 2.35M. ToString uses the current culture's decimal mark.
		int sizeMultiplier = (int)(System.Math.Log(valueToConvert) / System.Math.Log(1000));
		return (valueToConvert / (System.Math.Pow(1000, sizeMultiplier))).ToString("0.00") + units[sizeMultiplier - 1];
	}

	public static List<string> GetEquipmentBonuses() {
		// Returns a copy, so callers can change it without touching the table.
		return new List<string>(GameContants.equipmentBonuses);
	}

	public static string GetAttackDamageStatString(Stats basedStats, Stats bonusStats) {
		// Base and bonus ranges side by side, with the bonus part wrapped in Unity rich text color
		// tags to show in green.
		return string.Format("{0}: {1}<color=#00FF00>(+{2})</color> ~ {3}<color=#00FF00>(+{4})</color>",
			attackDamageString.ToString(),
				GameContants.NumberToString(basedStats.minAttack.Max), GameContants.NumberToString(bonusStats.minAttack.Max),
				GameContants.NumberToString(basedStats.maxAttack.Max), GameContants.NumberToString(bonusStats.maxAttack.Max));
	}

	/// <summary>
	/// Builds one line per non-zero stat from each stat's Max, attack first; the zero test keeps
	/// absent stats out of the text.
	/// </summary>
	public static string GetStatString(Stats stats) {
		string statString = string.Empty;

		// Attack shows only when both min and max are non-zero, and it is the only line written
		// without a leading \n.
		if(Math.Abs(stats.minAttack.Max) > Double.Epsilon && Math.Abs(stats.maxAttack.Max) > Double.Epsilon) {
			statString += string.Format("{0}: {1} ~ {2}", attackDamageString.ToString(),
				GameContants.NumberToString(stats.minAttack.Max), GameContants.NumberToString(stats.maxAttack.Max));
		}

		if(Math.Abs(stats.criticalChance.Max) > Double.Epsilon) {
			statString += string.Format("\n{0}: {1}%", criticalString.ToString(), GameContants.NumberToString(stats.criticalChance.Max));
		}
		if(Math.Abs(stats.criticalDamage.Max) > Double.Epsilon) {
			statString += string.Format("\n{0}: {1}%", criticalDamageString.ToString(), GameContants.NumberToString(stats.criticalDamage.Max));
		}

		if(Math.Abs(stats.lifeSteal.Max) > Double.Epsilon) {
			statString += string.Format("\n{0}: {1}%", lifeStealString.ToString(), GameContants.NumberToString(stats.lifeSteal.Max));
		}

		if(Math.Abs(stats.health.Max) > Double.Epsilon) {
			statString += string.Format("\n{0}: {1}", healthString.ToString(), GameContants.NumberToString(stats.health.Max));
		}
		if(Math.Abs(stats.healthRegenPercentage.Max) > Double.Epsilon) {
			// The regen line adds a per-turn label after the localized name.
			statString += string.Format("\n{0} / turn: {1}%", healthRegenString.ToString(), GameContants.NumberToString(stats.healthRegenPercentage.Max));
		}


		if(Math.Abs(stats.evasionChance.Max) > Double.Epsilon) {
			statString += string.Format("\n{0}: {1}%", evasionString.ToString(), GameContants.NumberToString(stats.evasionChance.Max));
		}
		if(Math.Abs(stats.damageReduction.Max) > Double.Epsilon) {
			statString += string.Format("\n{0}: {1}%", damageReductionString.ToString(), GameContants.NumberToString(stats.damageReduction.Max));
		}

		if(Math.Abs(stats.goldBonus.Max) > Double.Epsilon) {
			statString += string.Format("\n{0}: {1}%", goldString.ToString(), GameContants.NumberToString(stats.goldBonus.Max));
		}

		if(Math.Abs(stats.gameSpeedBonus.Max) > Double.Epsilon) {
			statString += string.Format("\n{0}: {1}%", gameSpeedString.ToString(), GameContants.NumberToString(stats.gameSpeedBonus.Max));
		}
		if(Math.Abs(stats.expMultiplierBonus.Max) > Double.Epsilon) {
			statString += string.Format("\n{0}: {1}%", expMultiplierString.ToString(), GameContants.NumberToString(stats.expMultiplierBonus.Max));
		}

		// Removes one leading character when the text starts with Environment.NewLine; every line
		// after the attack line begins with \n.
		if(statString.StartsWith(Environment.NewLine, StringComparison.Ordinal)) {
			statString = statString.Substring(1, statString.Length - 1);
		}

		return statString;
	}

	/// <summary>
	/// Renders saved equipment bonuses in list order; keys that match none of the checks add
	/// nothing, and duplicates add one line each.
	/// </summary>
	public static string GetStatString(List<SavedInventory.SavedStatBonus> savedStats) {
		string statString = string.Empty;
		foreach(SavedInventory.SavedStatBonus keyValue in savedStats) {
			if(keyValue.key.Equals(GameContants.EquipmentBonus.AttackDamage.Value)) {
				statString += string.Format("\n{0}: {1}", attackDamageString, keyValue.value);
			}
			if(keyValue.key.Equals(GameContants.EquipmentBonus.CriticalChance.Value)) {
				statString += string.Format("\n{0}: {1}%", criticalString, keyValue.value);
			}
			if(keyValue.key.Equals(GameContants.EquipmentBonus.CriticalDamage.Value)) {
				statString += string.Format("\n{0}: {1}%", criticalDamageString, keyValue.value);
			}
			if(keyValue.key.Equals(GameContants.EquipmentBonus.LifeSteal.Value)) {
				statString += string.Format("\n{0}: {1}%", lifeStealString, keyValue.value);
			}
			if(keyValue.key.Equals(GameContants.EquipmentBonus.MaxHealth.Value)) {
				statString += string.Format("\n{0}: {1}", healthString, keyValue.value);
			}
			if(keyValue.key.Equals(GameContants.EquipmentBonus.HealthRegen.Value)) {
				statString += string.Format("\n{0}: {1}%", healthRegenString, keyValue.value);
			}
			if(keyValue.key.Equals(GameContants.EquipmentBonus.Evasion.Value)) {
				statString += string.Format("\n{0}: {1}%", evasionString, keyValue.value);
			}
			if(keyValue.key.Equals(GameContants.EquipmentBonus.DamageReduction.Value)) {
				statString += string.Format("\n{0}: {1}%", damageReductionString, keyValue.value);
			}
			if(keyValue.key.Equals(GameContants.EquipmentBonus.BonusGold.Value)) {
				statString += string.Format("\n{0}: {1}%", goldString, keyValue.value);
			}
			// GameSpeed is rendered here although it is not in equipmentBonuses, so saved items
			// can still show it.
			if(keyValue.key.Equals(GameContants.EquipmentBonus.GameSpeed.Value)) {
				statString += string.Format("\n{0}: {1}%", gameSpeedString, keyValue.value);
			}
			if(keyValue.key.Equals(GameContants.EquipmentBonus.ExpMultiplierBonus.Value)) {
				statString += string.Format("\n{0}: {1}%", expMultiplierString, keyValue.value);
			}
		}

		if(statString.StartsWith(Environment.NewLine, StringComparison.Ordinal)) {
			statString = statString.Substring(1, statString.Length - 1);
		}

		Debug.Log("savedStats: " + savedStats.Count);
		Debug.Log("statString: " + statString);
		return statString;
	}

	/// <summary>
	/// Maps a class to its weapon subtype; None, DruidProtector or any unknown key give an empty
	/// string.
	/// </summary>
	public static string GetEquipmentTypeForHero(string heroClass) {
		string equipmentType = string.Empty;
		if(heroClass.Equals(GameContants.HeroClass.Knight.Value)) {
			equipmentType = GameContants.EquipmentSubType.Sword.Value;
		}
		if(heroClass.Equals(GameContants.HeroClass.Thief.Value)) {
			equipmentType = GameContants.EquipmentSubType.Dagger.Value;
		}
		if(heroClass.Equals(GameContants.HeroClass.Archer.Value)) {
			equipmentType = GameContants.EquipmentSubType.Bow.Value;
		}
		// The four spell-casting classes share Staff, and the same four get magical damage in
		// GetDamageTypeOfThisHero.
		if(heroClass.Equals(GameContants.HeroClass.Priest.Value) || heroClass.Equals(GameContants.HeroClass.Wizard.Value) || heroClass.Equals(GameContants.HeroClass.Druid.Value) || heroClass.Equals(GameContants.HeroClass.Necromancer.Value)) {
			equipmentType = GameContants.EquipmentSubType.Staff.Value;
		}
		if(heroClass.Equals(GameContants.HeroClass.Barbarian.Value)) {
			equipmentType = GameContants.EquipmentSubType.Axe.Value;
		}
		if(heroClass.Equals(GameContants.HeroClass.Paladin.Value)) {
			equipmentType = GameContants.EquipmentSubType.Mace.Value;
		}
		if(heroClass.Equals(GameContants.HeroClass.Templar.Value)) {
			equipmentType = GameContants.EquipmentSubType.Spear.Value;
		}
		Debug.Log("GetEquipmentTypeForHero: " + heroClass);
		Debug.Log("GetEquipmentTypeForHero: " + equipmentType);
		return equipmentType;
	}

	public static string GetDamageTypeOfThisHero(string heroClass) {
		// Physical unless the class is one of the four staff users; a null key throws
		// NullReferenceException.
		string damageType = GameContants.DamageType.Physical.Value;

		if(heroClass.Equals(GameContants.HeroClass.Priest.Value) || heroClass.Equals(GameContants.HeroClass.Wizard.Value) || heroClass.Equals(GameContants.HeroClass.Druid.Value) || heroClass.Equals(GameContants.HeroClass.Necromancer.Value)) {

			damageType = GameContants.DamageType.Magical.Value;
		}

		return damageType;
	}

	public static int GetMonsterLevelByDungeonFloor(int floor) {
		// Floors 1 to 10 give level 1, then six levels per block of ten: floor 11 gives 6 and
		// floor 25 gives 12.
		if(floor <= 10) {
			return 1;
		}else {
			return (floor / 10) * 6;
		}
	}

	public static int GetBonusStatIndex(string bonusStat) {
		// Throws KeyNotFoundException for GameSpeed or any unknown key.
		return EquipmentBonusIndices[bonusStat];
	}

	public static string GetLocalizedEquipmentType(string equipmentType) {
		// Builds the term from the lowercased key, e.g. Sword becomes equipment_sword; ToLower
		// follows the current culture.
		I2.Loc.LocalizedString localizedType = "equipment_" + equipmentType.ToLower();
		return localizedType.ToString();
	}

	public static string GetLocalizedAttack() {
		// These getters give the label of the current language at each call.
		return attackDamageString.ToString();
	}

	public static string GetLocalizedHealth() {
		return healthString.ToString();
	}

	public static string GetLocalizedHealthRegen() {
		return healthRegenString.ToString();
	}

	public static string GetLocalizedLifeSteal() {
		return lifeStealString.ToString();
	}

	public static string GetLocalizedCritical() {
		return criticalString.ToString();
	}

	public static string GetLocalizedCriticalDamage() {
		return criticalDamageString.ToString();
	}

	public static string GetLocalizedGoldBonus() {
		return goldString.ToString();
	}

	public static string GetLocalizedGameSpeedBonus() {
		return gameSpeedString.ToString();
	}

	public static string GetLocalizedExpmultiplierBonus() {
		return expMultiplierString.ToString();
	}

	public static float GetScaleValueForSkill(int level, float value) {
		long universe = GameDataManager.Instance.GetNewSavedGame().currentUniverse;
		// Scales a skill value by level^1.3 and universe^0.3: value 10 at level 4 gives 60.6 in
		// universe 1 and 74.6 in universe 2.
		float rawValue = (float)(value * (System.Math.Pow(level, 1.3f) * System.Math.Pow(universe, 0.3d)));
		// Rounded up, so the two examples give 61 and 75.
		return Mathf.Ceil(rawValue);
	}
}
