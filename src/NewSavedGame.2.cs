using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Purchasing;

public class NewSavedGame
{
	public Dictionary<string, bool> finishedTutorials = new Dictionary<string, bool>();
	public Dictionary<string, HeroData> heroData = new Dictionary<string, HeroData>();
	public Dictionary<string, int> heroLevels = new Dictionary<string, int>();
	public Dictionary<string, bool> heroUnlocks = new Dictionary<string, bool>();
	public Dictionary<string, List<int>> heroSkillUpgrades = new Dictionary<string, List<int>>();
	public Dictionary<int, KeyValuePair<string,string>> partySlots = new Dictionary<int, KeyValuePair<string, string>> ();
	public Dictionary<string, bool> defeatedBoss = new Dictionary<string, bool>();
	public Dictionary<string, List<bool>> artifactUnlocks = new Dictionary<string, List<bool>>();
	public Dictionary<string, long> partyUpgradeLevels = new Dictionary<string, long>();
	public Dictionary<string, bool> masteryUnlocks = new Dictionary<string, bool>();
	public Dictionary<double, bool> initVersions = new Dictionary<double, bool>();

	public System.DateTime lastPauseTime;
	public System.DateTime lastFreeGemTime;
	public System.DateTime lastFreeBuffTime;
	public DateTime goldFactoryTime;

	public int currentFloor;
	public int maxReachedFloor;
	public int currentUniverse;

	private long earnedGold;
	private long bonusGold;

	private int selectedFloor;

	public long gold;
	public long offlineGold;
	public long offlineMin;
	public long gem;
	public bool enableAds;
	public bool enableRate;

	public long masteryPoints;

	public int playTimeCounts;
	private int reloadCount;

	public int freeBuffCount;
	public int freeAutoRestartBuffCount;
	public int freeExpBuffCount;
	public int freeGameSpeedBuffCount;

	private Sequence updateSequence;

	public NewSavedGame()
	{
		
	}

	public void FirstInit()
	{
		//first init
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

		enableAds = true;
		enableRate = true;

		finishedTutorials.Add(GameContants.Tutorial.MerchantMeetsKnight.Value, false);
		finishedTutorials.Add(GameContants.Tutorial.FirstFight.Value, false);
		finishedTutorials.Add(GameContants.Tutorial.UpgradeHero.Value, false);
		finishedTutorials.Add(GameContants.Tutorial.CollectMinGoldForUnlockPartyUpgrade.Value, false);
		finishedTutorials.Add(GameContants.Tutorial.IntroducePartyUpgrade.Value, false);

		//hero 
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

		heroSkillUpgrades.Add(GameContants.HeroClass.Knight.Value, new List<int> {0, 0});
		heroSkillUpgrades.Add(GameContants.HeroClass.Thief.Value, new List<int> {0, 0});
		heroSkillUpgrades.Add(GameContants.HeroClass.Priest.Value, new List<int> {0, 0});
		heroSkillUpgrades.Add(GameContants.HeroClass.Archer.Value, new List<int> {0, 0});
		heroSkillUpgrades.Add(GameContants.HeroClass.Wizard.Value, new List<int> {0, 0});
		heroSkillUpgrades.Add(GameContants.HeroClass.Barbarian.Value, new List<int> {0, 0});
		heroSkillUpgrades.Add(GameContants.HeroClass.Druid.Value, new List<int> {0, 0});
		heroSkillUpgrades.Add(GameContants.HeroClass.Paladin.Value, new List<int> {0, 0});
		heroSkillUpgrades.Add(GameContants.HeroClass.Templar.Value, new List<int> {0, 0});
		heroSkillUpgrades.Add(GameContants.HeroClass.Necromancer.Value, new List<int> {0, 0});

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

		partySlots.Add(0, new KeyValuePair<string, string> (GameContants.HeroClass.None.Value, string.Empty));
		partySlots.Add(1, new KeyValuePair<string, string> (GameContants.HeroClass.None.Value, string.Empty));
		partySlots.Add(2, new KeyValuePair<string, string> (GameContants.HeroClass.None.Value, string.Empty));
		partySlots.Add(3, new KeyValuePair<string, string> (GameContants.HeroClass.None.Value, string.Empty));

		//party upgrade
		partyUpgradeLevels.Add(GameContants.PartyUpgrade.ReloadButtonUpgrade.Value, 0);
		partyUpgradeLevels.Add (GameContants.PartyUpgrade.HeroPool.Value, 1);
		partyUpgradeLevels.Add (GameContants.PartyUpgrade.GoldBonus.Value, 0);
		partyUpgradeLevels.Add (GameContants.PartyUpgrade.OfflineGoldBonus.Value, 0);
		partyUpgradeLevels.Add (GameContants.PartyUpgrade.CostReductionBonus.Value, 0);
		partyUpgradeLevels.Add (GameContants.PartyUpgrade.GameSpeed.Value, 0);

		masteryUnlocks.Add(GameContants.MasteryUpgrade.PhysicalDamage.Value, false);
		masteryUnlocks.Add(GameContants.MasteryUpgrade.MagicalDamage.Value, false);
		masteryUnlocks.Add(GameContants.MasteryUpgrade.MaxHp.Value, false);
		masteryUnlocks.Add(GameContants.MasteryUpgrade.HpRegen.Value, false);
		masteryUnlocks.Add(GameContants.MasteryUpgrade.CriticalChance.Value, false);
		masteryUnlocks.Add(GameContants.MasteryUpgrade.CriticalDamage.Value, false);
		masteryUnlocks.Add(GameContants.MasteryUpgrade.DamageReduction.Value, false);
		masteryUnlocks.Add(GameContants.MasteryUpgrade.Evasion.Value, false);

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

		artifactUnlocks.Add(GameContants.Boss.Level100.Value, new List<bool> {false,false,false,false});
		artifactUnlocks.Add(GameContants.Boss.Level200.Value, new List<bool> {false,false,false,false});
		artifactUnlocks.Add(GameContants.Boss.Level300.Value, new List<bool> {false,false,false,false});
		artifactUnlocks.Add(GameContants.Boss.Level400.Value, new List<bool> {false,false,false,false});
		artifactUnlocks.Add(GameContants.Boss.Level500.Value, new List<bool> {false,false,false,false});
		artifactUnlocks.Add(GameContants.Boss.Level600.Value, new List<bool> {false,false,false,false});
		artifactUnlocks.Add(GameContants.Boss.Level700.Value, new List<bool> {false,false,false,false});
		artifactUnlocks.Add(GameContants.Boss.Level800.Value, new List<bool> {false,false,false,false});
		artifactUnlocks.Add(GameContants.Boss.Level900.Value, new List<bool> {false,false,false,false});
		artifactUnlocks.Add(GameContants.Boss.Level1000.Value, new List<bool> {false,false,false,false});

	}

	public void InitVersion()
	{

		if (!initVersions.ContainsKey(GameContants.Values.GAME_VERSION_2_0))
		{
			InitVersion2();
		}

		if (!initVersions.ContainsKey(GameContants.Values.GAME_VERSION_6_0))
		{
			InitVersion6();
		}

		if (!initVersions.ContainsKey(GameContants.Values.GAME_VERSION_9_0))
		{
			InitVersion9();
		}

		if (!initVersions.ContainsKey(GameContants.Values.GAME_VERSION_11_0))
		{
			InitVersion11();
		}
	}

	public void InitVersion2()
	{
		initVersions.Add(GameContants.Values.GAME_VERSION_2_0, true);
		// basic init
		this.freeBuffCount = 0;
		this.lastFreeGemTime = DateTime.Now.AddMinutes(-1 * GameContants.Values.MAX_MIN_FREE_GEM);
		this.lastFreeBuffTime = DateTime.Now.AddMinutes(-1 * GameContants.Values.MAX_MIN_FREE_BUFF);
	}

	public void InitVersion6()
	{
		initVersions.Add(GameContants.Values.GAME_VERSION_6_0, true);
		if (GetUpgradeLevel(GameContants.PartyUpgrade.OfflineGoldBonus.Value) > 0)
		{
			goldFactoryTime = DateTime.Now;
		}
	}

	public void InitVersion9()
	{
		initVersions.Add(GameContants.Values.GAME_VERSION_9_0, true);
		partyUpgradeLevels.Add(GameContants.PartyUpgrade.HireAll.Value, 0);
		partyUpgradeLevels.Add(GameContants.PartyUpgrade.SaveEquipment.Value, 0);
		partyUpgradeLevels.Add(GameContants.PartyUpgrade.AutoRestart.Value, 0);
		partyUpgradeLevels.Add(GameContants.PartyUpgrade.ConvertGoldToGem.Value, 0);
	}

	public void InitVersion11()
	{
		initVersions.Add(GameContants.Values.GAME_VERSION_11_0, true);

		this.partyUpgradeLevels.Add(GameContants.PartyUpgrade.ExpMultiplierBonus.Value, 0);

		var hero = new HeroData();
		hero.SetLevel(GetHeroLevelOld(GameContants.HeroClass.Knight.Value));
		hero.FirstInit();
		heroData.Add(GameContants.HeroClass.Knight.Value, hero);

		 hero = new HeroData();
		hero.SetLevel(GetHeroLevelOld(GameContants.HeroClass.Thief.Value));
		hero.FirstInit();
		heroData.Add(GameContants.HeroClass.Thief.Value, hero);

		hero = new HeroData();
		hero.SetLevel(GetHeroLevelOld(GameContants.HeroClass.Priest.Value));
		hero.FirstInit();
		heroData.Add(GameContants.HeroClass.Priest.Value, hero);

		hero = new HeroData();
		hero.SetLevel(GetHeroLevelOld(GameContants.HeroClass.Archer.Value));
		hero.FirstInit();
		heroData.Add(GameContants.HeroClass.Archer.Value, hero);

		hero = new HeroData();
		hero.SetLevel(GetHeroLevelOld(GameContants.HeroClass.Wizard.Value));
		hero.FirstInit();
		heroData.Add(GameContants.HeroClass.Wizard.Value, hero);

		hero = new HeroData();
		hero.SetLevel(GetHeroLevelOld(GameContants.HeroClass.Barbarian.Value));
		hero.FirstInit();
		heroData.Add(GameContants.HeroClass.Barbarian.Value, hero);

		hero = new HeroData();
		hero.SetLevel(GetHeroLevelOld(GameContants.HeroClass.Druid.Value));
		hero.FirstInit();
		heroData.Add(GameContants.HeroClass.Druid.Value, hero);

		hero = new HeroData();
		hero.SetLevel(GetHeroLevelOld(GameContants.HeroClass.Paladin.Value));
		hero.FirstInit();
		heroData.Add(GameContants.HeroClass.Paladin.Value, hero);

		hero = new HeroData();
		hero.SetLevel(GetHeroLevelOld(GameContants.HeroClass.Templar.Value));
		hero.FirstInit();
		heroData.Add(GameContants.HeroClass.Templar.Value, hero);

		hero = new HeroData();
		hero.SetLevel(GetHeroLevelOld(GameContants.HeroClass.Necromancer.Value));
		hero.FirstInit();
		heroData.Add(GameContants.HeroClass.Necromancer.Value, hero);
	}

	public void Cheat()
	{
		heroLevels [GameContants.HeroClass.Knight.Value] = 100;
		heroLevels [GameContants.HeroClass.Thief.Value] = 100;
		heroLevels [GameContants.HeroClass.Priest.Value] = 100;
		heroLevels [GameContants.HeroClass.Archer.Value] = 100;
		heroLevels [GameContants.HeroClass.Wizard.Value] = 100;
		heroLevels [GameContants.HeroClass.Barbarian.Value] = 100;
		heroLevels [GameContants.HeroClass.Druid.Value] = 100;
		heroLevels [GameContants.HeroClass.Paladin.Value] = 100;
		heroLevels [GameContants.HeroClass.Templar.Value] = 100;
		heroLevels [GameContants.HeroClass.Necromancer.Value] = 100;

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

	private void ResetHeroData()
	{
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

	private void ResetHeroData(string heroClass, bool unlock) {
		heroUnlocks.Add(heroClass, unlock);

		heroData[heroClass].SetLevel(1);
		heroData[heroClass].ResetExp();
		heroData[heroClass].SetSkillPoint(0);
	}

	public void ToTheNextUniverse()
	{

		ResetPartySlot();
		ResetHeroData();

		var hireAllCount = partyUpgradeLevels[GameContants.PartyUpgrade.HireAll.Value];
		var autorestartCount = partyUpgradeLevels[GameContants.PartyUpgrade.AutoRestart.Value];
		var saveEquipCount = partyUpgradeLevels[GameContants.PartyUpgrade.SaveEquipment.Value];
		var convertGoldToGem = partyUpgradeLevels[GameContants.PartyUpgrade.ConvertGoldToGem.Value];
		var gameSpeed = partyUpgradeLevels[GameContants.PartyUpgrade.GameSpeed.Value];
		partyUpgradeLevels.Clear();

		partyUpgradeLevels.Add(GameContants.PartyUpgrade.ReloadButtonUpgrade.Value, 0);
		partyUpgradeLevels.Add(GameContants.PartyUpgrade.ExpMultiplierBonus.Value, 0);
		partyUpgradeLevels.Add(GameContants.PartyUpgrade.HeroPool.Value, 1);
		partyUpgradeLevels.Add(GameContants.PartyUpgrade.GoldBonus.Value, 0);
		partyUpgradeLevels.Add(GameContants.PartyUpgrade.OfflineGoldBonus.Value, 0);
		partyUpgradeLevels.Add(GameContants.PartyUpgrade.CostReductionBonus.Value, 0);
		partyUpgradeLevels.Add(GameContants.PartyUpgrade.HireAll.Value, hireAllCount);
		partyUpgradeLevels.Add(GameContants.PartyUpgrade.AutoRestart.Value, autorestartCount);
		partyUpgradeLevels.Add(GameContants.PartyUpgrade.SaveEquipment.Value, saveEquipCount);
		partyUpgradeLevels.Add(GameContants.PartyUpgrade.ConvertGoldToGem.Value, convertGoldToGem);
		partyUpgradeLevels.Add(GameContants.PartyUpgrade.GameSpeed.Value, gameSpeed);

		currentUniverse++;
		currentFloor = 1;
		maxReachedFloor = 0;
		gold = 0;
		offlineGold = 0;
		offlineMin = 0;
		reloadCount = 0;

		if(PurchaseManager.Instance.IsInitialized())
		{
			ApplySaveFromPurchase(PurchaseManager.Instance.GetAllProduct());
		}
	}

	#region gem  & buff

	public void GiveFreeGem()
	{
		lastFreeGemTime = DateTime.Now;
		ModifyGem(GameContants.Values.FREE_GEM);
		GameDataManager.Instance.Save();
	}

	public bool IsFreeGemAvailable()
	{
		TimeSpan span = DateTime.Now.Subtract(lastFreeGemTime);
		Debug.Log("free gem min: " + span.TotalMinutes);
		return span.TotalMinutes > GameContants.Values.MAX_MIN_FREE_GEM;
	}

	public int GetFreeBuffCount()
	{
		return freeBuffCount;;
	}

	public void GiveFreeBuff()
	{
		freeBuffCount = GameContants.Values.MAX_FREE_BUFF;
		GameDataManager.Instance.Save();
	}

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

	public void GiveFreeGameSpeedBuff()
	{
		freeGameSpeedBuffCount += GameContants.Values.MAX_FREE_BUFF;
		GameDataManager.Instance.Save();
	}

	public int GetFreeAutoRestartBuffCount()
	{
		return freeAutoRestartBuffCount;
	}

	private void SpendFreeAutoRestartBuff()
	{
		if(freeAutoRestartBuffCount > 0)
		{
			freeAutoRestartBuffCount--;
		}
	}

	public int GetFreeExpBuffCount()
	{
		return freeExpBuffCount;
	}

	private void SpendFreeExpBuff()
	{
		if(freeExpBuffCount > 0)
		{
			freeExpBuffCount--;
		}
	}

	public int GetFreeGameSpeedBuffCount()
	{
		return freeGameSpeedBuffCount;
	}

	private void SpendFreeGameSpeedBuff()
	{
		if(freeGameSpeedBuffCount > 0)
		{
			freeGameSpeedBuffCount--;
		}
	}

	public void SpendFreeBuff()
	{
		SpendFreeGameSpeedBuff();
		SpendFreeExpBuff();
		SpendFreeAutoRestartBuff();

		GameDataManager.Instance.Save();
	}

	public void ResetFreeBuff()
	{
		freeAutoRestartBuffCount = 0;
		freeExpBuffCount = 0;
		freeGameSpeedBuffCount = 0;
	}

	public bool IsFreeBuffAvailable()
	{
		return freeExpBuffCount > 0 || freeGameSpeedBuffCount > 0;
	}

	public bool IsFreeExpBuffAvailable()
	{
		return freeExpBuffCount > 0;
	}

	public bool IsFreeGameSpeedBuffAvailable()
	{
		return freeGameSpeedBuffCount > 0;
	}

	public bool IsFreeBuffAvailableToGet()
	{
		return maxReachedFloor >= GameContants.Values.FREE_BUFF_FLOOR || currentUniverse > 1;
	}

	

	#endregion
		
	#region reset count

	public void LogElapseTime()
	{
	}

	public void IncreaseReloadCount()
	{
		reloadCount++;
	}

	public void ResetReloadCount()
	{
		reloadCount = 0;
	}

	public int GetReloadCount()
	{
		return reloadCount;
	}

	#endregion

	#region tutorial

	public bool IsTutorialFinish(string tutorialName)
	{
		return finishedTutorials[tutorialName];
	}

	public void FinishTutorial(string tutorialName)
	{
		finishedTutorials[tutorialName] = true;
		GameDataManager.Instance.Save();
	}

	#endregion

	#region partyUpgrade

	public long GetUpgradeLevel(string type)
	{
		if (partyUpgradeLevels.ContainsKey(type))
			return partyUpgradeLevels [type];
		return -1;
	}

	public bool IsPartyUpgradeUnlocked(string type)
	{
		if (partyUpgradeLevels.ContainsKey (type)) {
			return partyUpgradeLevels [type] > 0;
		}
		return false;
	}

	public bool CanUpgradeThisPartyUpgrade(string type)
	{
		long currentLevel = 0;
		if (partyUpgradeLevels.ContainsKey(type)) {
			currentLevel = partyUpgradeLevels [type];
		}

		long price = GameContants.GetUpgradePrice(type, currentLevel);
		return gold >= price;
	}

	public void LevelUpUpgrade(string type)
	{
		long currentLevel = 0;
		if (partyUpgradeLevels.ContainsKey(type)) {
			currentLevel = partyUpgradeLevels [type];
		}

		long price = GameContants.GetUpgradePrice(type, currentLevel);
		ModifyGold(-price);

		currentLevel = (long)UnityEngine.Mathf.Clamp(currentLevel + 1, 0, GameContants.GetMaxUpgradeLevel(type));
		if (partyUpgradeLevels.ContainsKey(type)) {
			partyUpgradeLevels [type] = currentLevel;

			if(type.Equals(GameContants.PartyUpgrade.OfflineGoldBonus.Value) && currentLevel == 1)
			{
				goldFactoryTime = DateTime.Now;
			}
		}

		GameDataManager.Instance.Save ();
	}

	public void MaxLevelPartyUpgrade(string upgradeKey)
	{
		partyUpgradeLevels [upgradeKey] = GameContants.GetMaxUpgradeLevel(upgradeKey);
		GameDataManager.Instance.Save ();
	}
	#endregion

	#region playcounts
	public void IncreasePlayTimeCounts()
	{
		playTimeCounts++;
	}

	public int GetPlayTimeCounts()
	{
		return playTimeCounts;
	}

	#endregion

	#region dungeon

	public int NextFloor()
	{
		if (!GameDataManager.Instance.enableTestFloor) {
			currentFloor++;
		} else {
			currentFloor = GameDataManager.Instance.testFloor;
		}

		if (currentFloor > maxReachedFloor) {
			maxReachedFloor = currentFloor;
		}

		GameDataManager.Instance.Save();
		return currentFloor;
	}

	public void SetSelectedFloor(int selectedFloor) {
		this.selectedFloor = selectedFloor;
	}

	public void SetCurrentFloor(int currentFloor) {
		this.currentFloor = currentFloor;
	}

	public int GetCurrentFloor()
	{
		return currentFloor;
	}

	public int GetMaxReachFloor()
	{
		return maxReachedFloor;
	}
	#endregion

	#region ads & rate

	public bool IsAdsEnabled()
	{
		return enableAds;
	}

	public void SetEnableAds(bool enable)
	{
		enableAds = enable;
		GameDataManager.Instance.Save();
	}

	public void SetEnableRate(bool enable) {
		enableRate = enable;
		GameDataManager.Instance.Save();
	}

	public bool IsRateEnable() {
		return enableRate;
	}

	#endregion

	#region gem & gold

	public void AddFreeGem()
	{
		ModifyGem(GameContants.Values.FREE_GEM);
	}

	public void ModifyGem(long newGem)
	{
		gem += newGem;

		if (gem <= 0) {
			gem = 0;
		}

		GameDataManager.Instance.Save();
	}

	public long GetGem()
	{
		return gem;
	}

	public void ModifyGold(long newGold)
	{
		earnedGold += newGold;
		gold += newGold;

		if (gold < 0) {
			gold = 0;
		}

		GameDataManager.Instance.Save();
	}

	public void ModifyBonusGold(long gold)
	{
		this.bonusGold += gold;
	}

	public void ApplyBonusGold() {
		ModifyGold(bonusGold);
	}

	public long GetBonusGold() {
		return bonusGold;
	}

	public long GetGold()
	{
		return gold;
	}

	public long GetEarnedGold()
	{
		return earnedGold;
	}

	public void ResetEarnedGold()
	{
		earnedGold = 0;
		bonusGold = 0;
	}

	#endregion

	public void ResetDungeonFloor()
	{
		if (maxReachedFloor % 10 > 0) {
			currentFloor = maxReachedFloor - (maxReachedFloor % 10) + 1;
		} else {
			currentFloor = maxReachedFloor - (maxReachedFloor % 10) - 9;
		}
	}

	public void RestartDungeonFloor() {
		currentFloor = selectedFloor;
	}

	#region hero

	public int GetHeroLevelOld(string heroClass)
	{
		return heroLevels [heroClass];
	}

	public int GetHeroLevel(string heroClass)
	{
		return (int)heroData[heroClass].GetLevel();
	}

	public HeroData GetHeroData(string heroClass)
	{
		return heroData[heroClass];
	}

	public bool IsHeroUnlocked(string heroClass)
	{
		return heroUnlocks[heroClass];
	}

	public void UnlockHero(string heroClass)
	{
		heroUnlocks [heroClass] = true;
	}

	public List<string> GetAllUnlockHero() {
		List<string> unlockedHeroes = new List<string> ();
		foreach (var unlockedHero in heroUnlocks) {
			if (unlockedHero.Value) {
				if (!unlockedHero.Key.Equals (GameContants.HeroClass.Knight.Value)) {
					unlockedHeroes.Add (unlockedHero.Key);
				}
			}
		}
		return unlockedHeroes;
	}

	public void AddExpToHeroes(long exp)
	{
		List<string> leveledHero = new List<string> ();
		for (int i = 0; i != 4; i++) {
			var slot = partySlots [i];
			var heroClass = slot.Key;

			if (!slot.Key.Equals (GameContants.HeroClass.None.Value) && !leveledHero.Contains(heroClass)) {
				leveledHero.Add (heroClass);

				var addExpRatio = GameContants.GetExpMultiplierOfEachClass(heroClass);
				var levelUp = heroData [heroClass].AddExp (exp, addExpRatio);
				if (levelUp) {
					Debug.Log (string.Format ("{0} level up", slot.Key));
				}
			}
		}
		GameDataManager.Instance.Save();
	}

	public void ResetPartySlot()
	{
		for (int i = 0; i != 4; i++) {
			partySlots [i] = new KeyValuePair<string, string> (GameContants.HeroClass.None.Value, string.Empty);
		}
	}

	public bool IsPartyFull()
	{
		for (int i = 0; i != 4; i++) {
			if (partySlots [i].Key.Equals (GameContants.HeroClass.None.Value)) {
				return false;
			}
		}
		return true;
	}

	public int AssignHeroToPartySlot(string heroClass, string heroName) {
		int assignIndex = 0;
		for (int i = 0; i != 4; i++) {
			if (partySlots[i].Key.Equals(GameContants.HeroClass.None.Value)) {
				Debug.Log ("assign: " + heroClass + ", i: " + i); 

				var slot = new KeyValuePair<string, string>(heroClass, heroName);
				partySlots[i] = slot;
				assignIndex = i;
				break;
			}
		}
		return assignIndex;
	}

	public void AssignHeroesToParty(List<Hero> heroes) {

		ResetPartySlot();
		GameDataManager.Instance.GetSavedInventory ().ResetPartyMemberEquipment ();

		for(int i = 0; i != heroes.Count; i++) {
			var hero = heroes [i];

			var previousActor = partySlots [i];
			var slot = new KeyValuePair<string, string>(hero.heroClass, hero.GetHeroName());
			partySlots[i] = slot;

			GameDataManager.Instance.GetSavedInventory().AutoEquip(i, hero.heroClass);

		}	
	}

	public void RemoveHeroFromPartySlot(int slotIndex) {
		partySlots [slotIndex] = new KeyValuePair<string, string> (GameContants.HeroClass.None.Value, string.Empty);


		var displayHeroClass = new List<KeyValuePair<string, string>>();
		foreach(var slot in partySlots) {
			var secondSlot = slot.Value;
			if (!secondSlot.Key.Equals (GameContants.HeroClass.None.Value)) {
				displayHeroClass.Add (secondSlot);
			}
		}

		ResetPartySlot();

		for(int i = 0; i != 4; i++) {
			if (i < displayHeroClass.Count) {
				partySlots [i] = displayHeroClass [i];
			}
		}
	}

	public string GetHeroClassFromPartyIndex(int slotIndex) {
		return partySlots[slotIndex].Key;
	}

	public string GetHeroNameFromPartyIndex(int slotIndex) {
		return partySlots[slotIndex].Value;
	}

	public bool IsThereOnlyOneHeroInParty() {
		int counter = 0;

		foreach (var slot in partySlots) {
			if (!slot.Value.Key.Equals (GameContants.HeroClass.None.Value)) {
				counter++;
			}
		}

		return counter >= 2;
	}

	public Dictionary<int, KeyValuePair<string, string>> GetPartySlots() {
		return partySlots;
	}

	public void UpgradeHero(string heroClass, int totalLevel)
	{
		heroLevels [heroClass] += totalLevel;
	}

	#endregion

	#region boss

	public bool HasMetThisBoss(string boss)
	{
		bool hasMeet = false;

		if (boss.Equals(GameContants.Boss.Level100.Value)) {
			hasMeet = maxReachedFloor >= 100;
		}
		if (boss.Equals(GameContants.Boss.Level200.Value)) {
			hasMeet = maxReachedFloor >= 200;
		}
		if (boss.Equals(GameContants.Boss.Level300.Value)) {
			hasMeet = maxReachedFloor >= 300;
		}
		if (boss.Equals(GameContants.Boss.Level400.Value)) {
			hasMeet = maxReachedFloor >= 400;
		}
		if (boss.Equals(GameContants.Boss.Level500.Value)) {
			hasMeet = maxReachedFloor >= 500;
		}
		if (boss.Equals(GameContants.Boss.Level600.Value)) {
			hasMeet = maxReachedFloor >= 600;
		}
		if (boss.Equals(GameContants.Boss.Level700.Value)) {
			hasMeet = maxReachedFloor >= 700;
		}
		if (boss.Equals(GameContants.Boss.Level800.Value)) {
			hasMeet = maxReachedFloor >= 800;
		}
		if (boss.Equals(GameContants.Boss.Level900.Value)) {
			hasMeet = maxReachedFloor >= 900;
		}
		if (boss.Equals(GameContants.Boss.Level1000.Value)) {
			hasMeet = maxReachedFloor >= 1000;
		}

		return hasMeet;
	}

	public void DefeatBoss(string boss)
	{
		defeatedBoss[boss] = true;
		GameDataManager.Instance.Save();

		Debug.Log("defeat: " + boss);
	}

	public bool IsBossDefeated(string boss)
	{
		return defeatedBoss[boss];
	}

	public Dictionary<string, List<bool>> GetAllArtifact() {
		return artifactUnlocks;
	}

	public List<bool> GetArtifactList(string bossName) {
		return artifactUnlocks [bossName];
	}

	public void UnlockArtifact(string bossKey, int artifactIndex) {
		artifactUnlocks [bossKey] [artifactIndex] = true;
		GameDataManager.Instance.Save ();
	}
		
	#endregion
		
	#region time

	public void UpdateLastPauseTime()
	{
		TimeSpan span = DateTime.Now.Subtract (lastPauseTime);
		Debug.Log (string.Format ("UpdateLastPauseTime: {0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds));
		Debug.Log (string.Format ("mins: {0}", span.TotalMinutes));

		int upgradeLevel = (int)GetUpgradeLevel(GameContants.PartyUpgrade.OfflineGoldBonus.Value);

		if (upgradeLevel > 0) {
			offlineMin = (int)span.TotalMinutes;
			offlineGold = GameContants.GetTotalGoldFromOfflineBonus (upgradeLevel, (int)offlineMin);
			Debug.Log ("bonus offline gold: " + offlineGold);
		}
	}

	public DateTime GetGoldFactoryTime () {
		return goldFactoryTime;
	}

	public void ResetGoldFactoryTime() {
		goldFactoryTime = DateTime.Now;
	}

	public void ResetLastPauseTime()
	{
		lastPauseTime = DateTime.Now;
		GameDataManager.Instance.Save ();
	}

	public void ResetOfflineGold()
	{
		offlineGold = 0;
		lastPauseTime = DateTime.Now;

		GameDataManager.Instance.Save ();
	}

	public long GetOfflineGold()
	{
		return offlineGold;
	}

	public long GetOfflineMin()
	{
		return offlineMin;
	}

	#endregion

	#region universe
	public bool CanGoToNextUniverse()
	{
		var boss = GameContants.GetBossList()[currentUniverse-1];
		return defeatedBoss[boss] && currentUniverse < GameContants.Values.MAX_UNIVERSE;
	}
	#endregion

	public void ApplySaveFromPurchase(Product[] products)
	{
		foreach(var product in products) {
			var id = product.definition.id;

			if(product.hasReceipt)
			{
				if(id.StartsWith("unlock", StringComparison.Ordinal)) {
					var unlockHeroKey = PurchaseManager.ProductId.GetKeyOfProductID(id);
					if(!IsHeroUnlocked(unlockHeroKey)) {
						if(product.hasReceipt)
						{
							UnlockHero(unlockHeroKey);
						}
					}
				}
				else if(id.StartsWith("max_level",StringComparison.Ordinal)) {

					var maxUpgradeKey = PurchaseManager.ProductId.GetKeyOfProductID(id);
					MaxLevelPartyUpgrade(maxUpgradeKey);
				}

				if(IsAdsEnabled())
				{
					SetEnableAds(false);
				}
			}
		}
	}
}
