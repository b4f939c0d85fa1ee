using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The class skills' numbers in a fight: each case learns its skills, then holds the turn loop.</summary>
public class SkillTests
{
	static GameplayManager Gameplay => GameplayManager.Instance;

	/// <summary>A level-10 hero of the class on floor 1 with the given skills levelled (a skill given twice gets level 1), stats refreshed, the fight held.</summary>
	static T Enter<T>(string heroClass, params int[] skills) where T : Hero
	{
		DungeonTests.EnterPastTutorial(1, 10, heroClass);
		foreach (int skill in skills)
		{
			GameDataManager.Instance.GetNewSavedGame().GetHeroData(heroClass).UpgradeSkill(skill);
		}
		Gameplay.RefreshHeroStats(true);
		Commands.Tap("GameplayScreen.Pause");
		Player.Run(1);
		return Gameplay.heroes.OfType<T>().First();
	}

	static object Field(object target, string name)
	{
		return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	[Fact]
	public void SilverArrowAddsItsShareOfAttackFromASmallCriticalDamage()
	{
		Archer archer = Enter<Archer>("ARCHER", 3);
		archer.currentStats.criticalDamage.Set(200, 200);
		// 5 (level 0) times 200/100 is 10: a tenth of the attack, not a whole copy.
		Assert.Equal(Mathf.Ceil(archer.currentStats.maxAttack.Max * 0.1f), archer.GetMaxSilverArrowBonusDamageFromCriticalDamage(0));
	}

	[Fact]
	public void BarbarianBuildsFuryFromHitsAgainAfterAFuryEnds()
	{
		Barbarian barbarian = Enter<Barbarian>("BARBARIAN", 0);
		BarbarianAttack attack = barbarian.GetComponent<BarbarianAttack>();
		for (int round = 0; round < 2; round++)
		{
			for (int hit = 0; hit < 5; hit++)
			{
				attack.IncreaseChargeFromGotAttacked();
			}
			Assert.True(barbarian.IsFuryEnabled(), "five hits give fury, round " + round);
			// The fury attacks are spent.
			barbarian.SetEnableFury(false);
		}
	}

	[Fact]
	public void DruidProtectorAttacksAsOftenAsTheSkillSays()
	{
		Druid druid = Enter<Druid>("DRUID", 0, 0, 0, 0);
		int attacks = druid.GetProtectorAttackCount(3);
		Assert.True(attacks > 4);
		druid.CreateProtector();
		DruidProtector protector = Gameplay.heroes.OfType<DruidProtector>().Last();
		for (int i = 1; i < attacks; i++)
		{
			protector.DecreseAttackCount();
		}
		Assert.False(protector.IsDead());
		protector.DecreseAttackCount();
		Assert.True(protector.IsDead());
	}

	[Fact]
	public void PaladinMarkBonusOnThenOffRestoresTheDamageReduction()
	{
		Paladin paladin = Enter<Paladin>("PALADIN", 3);
		// Low enough that the bonus (5 times the reduction at level 0) stays under the cap of 50.
		paladin.currentStats.damageReduction.Set(4, 4);
		paladin.SetEnableDamageReductionBonus(true);
		Assert.True(paladin.currentStats.damageReduction.Max > 4);
		paladin.SetEnableDamageReductionBonus(false);
		Assert.Equal(4f, paladin.currentStats.damageReduction.Max, 3);
		Assert.Equal(4f, paladin.currentStats.damageReduction.Current, 3);
	}

	[Fact]
	public void ThiefEvasionPassiveKeepsItsBonusThroughAStatRestore()
	{
		Thief thief = Enter<Thief>("THIEF");
		float own = thief.currentStats.evasionChance.Max;
		thief.AddBeforeAttackPassive(thief.GetComponent<PassiveThiefBonusEvasion>(), false);
		float withBonus = thief.currentStats.evasionChance.Max;
		Assert.True(withBonus > own);

		// A restore puts the thief's own stats back, then each passive puts its part back on.
		thief.currentStats.evasionChance.Set(own, own);
		thief.RestoreStatsFromPassive();
		Assert.Equal(withBonus, thief.currentStats.evasionChance.Max);
	}

	[Fact]
	public void TemplarShieldReflectsByTheSkillLevelAndGivesHealthAtMostMaxTimes()
	{
		Templar templar = Enter<Templar>("TEMPLAR", 0, 0, 0, 0, 0, 3);
		float healthBonus = templar.GetHealthBonusFromShield();
		for (int hit = 0; hit < templar.GetRequireTimeForCreatingShieldMaxCount(); hit++)
		{
			templar.OnReceivedGotAttacked();
		}
		TemplarShield shield = (TemplarShield)templar.GetPassiveAfterGotAttack(typeof(TemplarShield));

		// SacredGuardian level 4 sets the reflect: its share of health plus its share of an attack roll.
		float reflect = (float)Field(shield, "reflectDamage");
		Assert.InRange(reflect, templar.GetReflectDamageFromHp(4) - 1 + templar.GetMinReflectDamageFromDamage(4) - 1,
			templar.GetReflectDamageFromHp(4) + templar.GetMaxReflectDamageFromDamage(4));

		// Each time the shield goes off it gives health, up to the max count.
		float health = templar.currentStats.health.Max;
		for (int i = 0; i < templar.GetHealthBonusFromShieldMaxTime() + 2; i++)
		{
			shield.SetEnable(false);
			shield.SetEnable(true);
		}
		Assert.Equal(health + templar.GetHealthBonusFromShieldMaxTime() * healthBonus, templar.currentStats.health.Max);
	}

	[Fact]
	public void WizardChargesRaiseTheIgniteChanceOfTheProjectilesTheyFire()
	{
		Wizard wizard = Enter<Wizard>("WIZARD", 0, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3);
		WizardAttack attack = wizard.GetComponent<WizardAttack>();
		// Flare level 9 adds 10 to the base 40 per charge: 6 charges and the hit itself make it sure.
		foreach (Monster monster in Gameplay.monsters.Where(monster => !monster.IsDead()).ToList())
		{
			for (int charge = 0; charge < 6; charge++)
			{
				wizard.OnReceivedNotifyAttack();
			}
			attack.performAttack(new List<Unit> { monster });
			Player.Run(2);
			Assert.True(monster.CheckBeforeAttackPassiveExist(typeof(WizardIgnite)), monster.name + " is ignited");
			Assert.Equal(0, wizard.GetChargeCount());
		}
	}
}
