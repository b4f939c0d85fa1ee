/*
 * Builds combat stats for a hero class or monster type from its level and the saved game's current
 * universe. GetStatsForUnit matches the type string and calls one per-type method. Heroes go
 * through GetHeroBasedStats, ordinary monsters go through GetMonsterBasedStats, and bosses compute
 * their own values after adding a level offset. Each per-type method scales per-type base numbers
 * by a power curve of level (and, except for heroes, of the universe count) and writes health and
 * min/max attack into a fresh Stats from Stats.CreateBasedStats. Heroes also get critical damage,
 * melee monsters get critical chance and range monsters get a random evasion chance.
 */
using UnityEngine;

public class UnitStatsGenerator {
	
    /// <summary>
    /// Tests unitType against each hero class and monster type string in turn. The tests are
    /// separate ifs with no else, so a later match would overwrite an earlier one.
    /// </summary>
    public static Stats GetStatsForUnit(string unitType, int level) {
		// Read fresh from the saved game on every call and passed on as rebirthCount to whichever
		// per-type method matches.
		int rebirthCount = GameDataManager.Instance.GetNewSavedGame().currentUniverse;
	
    	// Kept as the result when unitType matches none of the strings below.
    	Stats unitStats = Stats.CreateBasedStats();
				
		//hero
		if(unitType.Equals(GameContants.HeroClass.Knight.Value)){
			unitStats = GetStatsForKnight(level, rebirthCount);
		}
		
		if(unitType.Equals(GameContants.HeroClass.Thief.Value)){
			unitStats = GetStatsForThief(level, rebirthCount);
		}
		
		if(unitType.Equals(GameContants.HeroClass.Priest.Value)){
			unitStats = GetStatsForPriest(level, rebirthCount);
		}	
		
		if(unitType.Equals(GameContants.HeroClass.Archer.Value)){
			unitStats = GetStatsForArcher(level, rebirthCount);
		}		
		
		if(unitType.Equals(GameContants.HeroClass.Wizard.Value)){
			unitStats = GetStatsForWizard(level, rebirthCount);
		}
		
		if(unitType.Equals(GameContants.HeroClass.Barbarian.Value)){
			unitStats = GetStatsForBarbarian(level, rebirthCount);
		}
		
		if(unitType.Equals(GameContants.HeroClass.Druid.Value)){
			unitStats = GetStatsForDruid(level, rebirthCount);
		}

		if(unitType.Equals(GameContants.HeroClass.Paladin.Value)){
			unitStats = GetStatsForPaladin(level, rebirthCount);
		}
		
		if(unitType.Equals(GameContants.HeroClass.Templar.Value)){
			unitStats = GetStatsForTemplar(level, rebirthCount);
		}
		
		if(unitType.Equals(GameContants.HeroClass.Necromancer.Value)){
			unitStats = GetStatsForNecromancer(level, rebirthCount);
		}						
		
		//monster		
		if(unitType.Equals(GameContants.MonsterType.MeleeWeak.Value)){	
			// Weak and strong variants share one method and differ only in the isWeak flag, which
			// selects the smaller base numbers.
			unitStats = GetStatsForMeleeMonster (level, rebirthCount, true);
		}
		
		if(unitType.Equals(GameContants.MonsterType.MeleeStrong.Value)){				
			unitStats = GetStatsForMeleeMonster (level, rebirthCount, false);
		}

		if(unitType.Equals(GameContants.MonsterType.RangeWeak.Value)){			
			unitStats = GetStatsForRangeMonster (level, rebirthCount, true);
		}
		
		if(unitType.Equals(GameContants.MonsterType.RangeStrong.Value)){	
			unitStats = GetStatsForRangeMonster (level, rebirthCount, false);
		}
				
		// Boss types take no weak/strong flag; each adds its own level offset inside its method.
		if(unitType.Equals(GameContants.MonsterType.MiniMeleeBoss.Value)){	
			unitStats = GetStatsForMiniMeleeBoss(level, rebirthCount);
		}
		
		if(unitType.Equals(GameContants.MonsterType.MiniRangeBoss.Value)){	
			unitStats = GetStatsForMiniRangeBoss(level, rebirthCount);
		}
			
		if(unitType.Equals(GameContants.MonsterType.MeleeBoss.Value)){	
			unitStats = GetStatsForMeleeBoss(level, rebirthCount);
		}
		
		if(unitType.Equals(GameContants.MonsterType.RangeBoss.Value)){	
			unitStats = GetStatsForRangeBoss(level, rebirthCount);
		}	

		return unitStats;
	}
	
	/// <summary>
	/// Hero curve: level^1.3 times rebirthCount^0.3. At level 2 with rebirthCount 1 the ratio is
	/// about 2.46.
	/// </summary>
	private static float GetMultiplyRatio(int level, int rebirthCount){ 
		return (float)(Mathf.Pow(level, 1.3f) * System.Math.Pow(rebirthCount, 0.3));
	}
	
	private static float GetMultiplyRatio(int level){ 
		return Mathf.Pow(level, 1.05f);
	}
	
	/// <summary>
	/// Boss curve: level^1.35 times rebirthCount^0.9, the largest universe exponent of the creature
	/// curves. Universe 2 multiplies the result by about 1.87.
	/// </summary>
	private static float GetMultiplyRatioForBoss(int level, int rebirthCount){ 
		return (float)(Mathf.Pow(level, 1.35f) * System.Math.Pow(rebirthCount, 0.9f));
	}	

	/// <summary>
	/// Ordinary monster curve: level^1.35 times rebirthCount^0.75. Level 1 in universe 2 gives 1 ×
	/// 1.68 ≈ 1.68.
	/// </summary>
	private static float GetMultiplyRatioForMonster(int level, int rebirthCount){ 
		return (float)(Mathf.Pow(level, 1.35f) * System.Math.Pow(rebirthCount, 0.75));
	}
	
	/// <summary>
	/// Mini-boss curve, whose universe exponent falls between the monster and boss curves. Universe
	/// 2 multiplies the result by 2^0.8 ≈ 1.74.
	/// </summary>
	private static float GetMultiplyRatioForMiniBoss(int level, int rebirthCount){ 
		return (float)(Mathf.Pow(level, 1.35f) * System.Math.Pow(rebirthCount, 0.8f));
	}

	
	/// <summary>
	/// Adds a flat bonus on top of the scaled value: twice the base for health and eight times the
	/// base for each attack. For a weak melee monster at level 1 in universe 1 the ratio is 1, so
	/// health is 22.5 + 45 = 67.5, min attack is 3.9 + 31.2 = 35.1 and max attack is 4.35 + 34.8 =
	/// 39.15.
	/// </summary>
	private static Stats GetMonsterBasedStats(int level, int rebirthCount, float initHp, float initMinDmg, float initMaxDmg){
		// The ratio is recomputed for each stat; all three calls get the same inputs and return
		// the same value.
		float hp = initHp * GetMultiplyRatioForMonster(level, rebirthCount) + initHp * 2;
		float minimumAttack = initMinDmg * GetMultiplyRatioForMonster(level, rebirthCount) + initMinDmg * 8;
		float maximumAttack = initMaxDmg * GetMultiplyRatioForMonster(level, rebirthCount) + initMaxDmg * 8;

		Stats stats = Stats.CreateBasedStats();
		// Each of these sets both arguments to the computed value; other Stats fields keep what
		// CreateBasedStats gave them.
		stats.minAttack.Set(minimumAttack, minimumAttack);
		stats.maxAttack.Set(maximumAttack, maximumAttack);
		stats.health.Set(hp, hp);
		
		return stats;
	}

	private static Stats GetHeroBasedStats(int level, int rebirthCount, float initHp, float initMinDmg, float initMaxDmg){
		// Rebirth is passed as 1, and 1 to any power is 1, so hero stats depend on level only.
		// Knight at level 1 gets hp 50*1 + 50*5 = 300 and min attack 12.6 + 37.8 = 50.4. At level
		// 10 the ratio is about 19.95, so hp is about 1248.
		float hp = initHp * GetMultiplyRatio(level, 1) + initHp * 5;
		float minimumAttack = initMinDmg * GetMultiplyRatio(level, 1) + initMinDmg * 3;
		float maximumAttack = initMaxDmg * GetMultiplyRatio(level, 1) + initMaxDmg * 3;

		Stats stats = Stats.CreateBasedStats();
		stats.minAttack.Set(minimumAttack, minimumAttack);
		stats.maxAttack.Set(maximumAttack, maximumAttack);
		stats.health.Set(hp, hp);
		// Every hero class gets this same 50 critical damage, regardless of level.
		stats.criticalDamage.Set(50, 50);

		return stats;
	}


	
	//Hero	Stats
	public static Stats GetStatsForKnight(int level, int rebirthCount){
		// With the immortal-and-zero-damage flag on, a hero uses base health 100000 and zero
		// attack. At level 1 that gives 100000 + 500000 = 600000 health, and both attacks stay 0
		// at any level.
		if(GameDataManager.Instance.enableImmortalAndZeroDmg)
		return GetHeroBasedStats(level, rebirthCount, 100000f, 0, 0);
		// Hero classes differ only in these three numbers: base health, min attack and max attack.
		return GetHeroBasedStats(level, rebirthCount, 50, 12.6f, 13.2f);
	}	

	public static Stats GetStatsForThief(int level, int rebirthCount){
		if(GameDataManager.Instance.enableImmortalAndZeroDmg)
		return GetHeroBasedStats(level, rebirthCount, 100000f, 0, 0);
		return GetHeroBasedStats(level, rebirthCount, 38, 10.8f, 16.2f);
	}

	public static Stats GetStatsForPriest(int level, int rebirthCount){
		if(GameDataManager.Instance.enableImmortalAndZeroDmg)
		return GetHeroBasedStats(level, rebirthCount, 100000f, 0, 0);
		return GetHeroBasedStats(level, rebirthCount, 24, 8.4f, 10.6f);
	}	
	
	public static Stats GetStatsForArcher(int level, int rebirthCount){
		if(GameDataManager.Instance.enableImmortalAndZeroDmg)
		return GetHeroBasedStats(level, rebirthCount, 100000f, 0, 0);
		return GetHeroBasedStats(level, rebirthCount, 30, 11.35f, 12.65f);
	}

	public static Stats GetStatsForWizard(int level, int rebirthCount){
		if(GameDataManager.Instance.enableImmortalAndZeroDmg)
		return GetHeroBasedStats(level, rebirthCount, 100000f, 0, 0);
		return GetHeroBasedStats(level, rebirthCount, 24, 9.45f, 10.75f);
	}
	
	public static Stats GetStatsForBarbarian(int level, int rebirthCount){
		if(GameDataManager.Instance.enableImmortalAndZeroDmg)
		return GetHeroBasedStats(level, rebirthCount, 100000f, 0, 0);
		return GetHeroBasedStats(level, rebirthCount, 44, 12.25f, 14.85f);
	}
	
	public static Stats GetStatsForDruid(int level, int rebirthCount){
		if(GameDataManager.Instance.enableImmortalAndZeroDmg)
		return GetHeroBasedStats(level, rebirthCount, 100000f, 0, 0);
		return GetHeroBasedStats(level, rebirthCount, 24, 9.25f, 10.65f);
	}
	
	public static Stats GetStatsForPaladin(int level, int rebirthCount){
		if(GameDataManager.Instance.enableImmortalAndZeroDmg)
		return GetHeroBasedStats(level, rebirthCount, 100000f, 0, 0);
		return GetHeroBasedStats(level, rebirthCount, 48, 12.4f, 14.4f);
	}

	public static Stats GetStatsForTemplar(int level, int rebirthCount){
		if(GameDataManager.Instance.enableImmortalAndZeroDmg)
		return GetHeroBasedStats(level, rebirthCount, 100000f, 0, 0);
		return GetHeroBasedStats(level, rebirthCount, 48, 12.6f, 14.2f);
    }
	
	public static Stats GetStatsForNecromancer(int level, int rebirthCount){
		if(GameDataManager.Instance.enableImmortalAndZeroDmg)
		return GetHeroBasedStats(level, rebirthCount, 100000f, 0, 0);
		// These numbers match the Wizard's, so the two classes get identical stats.
		return GetHeroBasedStats(level, rebirthCount, 24, 9.45f, 10.75f);
	}	
	
	//Monster Stats
	public static Stats GetStatsForMeleeMonster(int level, int currentUniverse, bool isWeak){
		Stats stats = Stats.CreateBasedStats();
		
		// Weak base numbers are exactly three quarters of the strong ones, for example 22.5
		// against 30 health.
		if(isWeak){
			stats = GetMonsterBasedStats(level, currentUniverse, 22.5f, 3.9f, 4.35f);
		}
		else {
			stats = GetMonsterBasedStats(level, currentUniverse, 30f, 5.2f, 5.8f);	
		}

		// From universe 2 on, critical chance is 5 plus 5 per universe: 15 at universe 2 and 20 at
		// universe 3. Nothing here caps it, unlike range monster evasion. Universe 1 and below
		// keep the CreateBasedStats value.
		if(currentUniverse >1 ){
			int criticalChance = 5 + 5 * currentUniverse;
			stats.criticalChance.Set(criticalChance, criticalChance);
		}
		
		return stats;
		
	}

	/// <summary>
	/// Uses the same scaling as melee monsters with lower base numbers, and sets evasion instead of
	/// critical chance.
	/// </summary>
	public static Stats GetStatsForRangeMonster(int level, int currentUniverse, bool isWeak){
		
		Stats stats = Stats.CreateBasedStats();
		
		if(isWeak){
			stats = GetMonsterBasedStats(level, currentUniverse, 16.5f, 1.65f, 1.875f);
		}
		else {
			stats = GetMonsterBasedStats(level, currentUniverse, 22f, 2.2f, 2.5f);
		}
		
		if(currentUniverse >1 ){
			
			// Evasion is rolled between a fixed floor of 10 and a ceiling that grows with the
			// universe.
			int minEvasionChance = 10;
			
			int maxEvasionChance = 5 + 5 * currentUniverse;
			
			// The ceiling stops at 30, which is reached at universe 5. Universe 6 would give 35
			// and is cut to 30, so rolls stay within 10 to 30.
			if(maxEvasionChance >=30){
				maxEvasionChance = 30;
			}

			// The int overload of Random.Range excludes its maximum, so the +1 makes maxEvasionChance
			// possible. Universe 2 rolls 10 to 15. The roll happens on every call, so the same
			// monster type can get different evasion each time it is generated.
			int evasionChance = Random.Range(minEvasionChance, maxEvasionChance+1);	
			stats.evasionChance.Set(evasionChance, evasionChance);			
		}
		
		return stats;
		
	}	
	
	/// <summary>
	/// Scales like a monster six levels higher, with no flat bonus as in GetMonsterBasedStats. At
	/// level 1 in universe 1 the ratio is 7^1.35 ≈ 13.8, giving health ≈ 4150 and attack of about
	/// 36 to 41.
	/// </summary>
	public static Stats GetStatsForMiniMeleeBoss(int level, int rebirthCount){
		
		level = level + 6;
		
		float hitPoint = 300 * GetMultiplyRatioForMiniBoss(level, rebirthCount);

		float minAttackDamage = 2.6f * GetMultiplyRatioForMiniBoss(level, rebirthCount);
		float maxAttackDamage = 3f * GetMultiplyRatioForMiniBoss(level, rebirthCount);		

		Stats stats = Stats.CreateBasedStats();		
		stats.minAttack.Set(minAttackDamage, minAttackDamage);
		stats.maxAttack.Set(maxAttackDamage, maxAttackDamage);
		stats.health.Set(hitPoint, hitPoint);
		
		return stats;
	}
	
	
	/// <summary>
	/// Uses the same constants as the mini melee boss but an offset of 8, so at equal inputs it
	/// scales as two levels higher. At level 1 in universe 1 the ratio is 9^1.35 ≈ 19.4, giving
	/// health ≈ 5830.
	/// </summary>
	public static Stats GetStatsForMiniRangeBoss(int level, int rebirthCount){
		
		level = level + 8;
		
		float hitPoint = 300 * GetMultiplyRatioForMiniBoss(level, rebirthCount);

		float minAttackDamage = 2.6f * GetMultiplyRatioForMiniBoss(level, rebirthCount);
		float maxAttackDamage = 3f * GetMultiplyRatioForMiniBoss(level, rebirthCount);		
			
		Stats stats = Stats.CreateBasedStats();		
		stats.minAttack.Set(minAttackDamage, minAttackDamage);
		stats.maxAttack.Set(maxAttackDamage, maxAttackDamage);
		stats.health.Set(hitPoint, hitPoint);
		
		return stats;
	}	
		
	/// <summary>
	/// Uses a 20-level offset with the boss curve. At level 1 in universe 1 the ratio is 21^1.35 ≈
	/// 61, giving health ≈ 61000 and attack of about 158 to 195.
	/// </summary>
	public static Stats GetStatsForMeleeBoss(int level, int rebirthCount){
		
		level = level + 20;
		
		float hitPoint = 1000 * GetMultiplyRatioForBoss(level, rebirthCount);
		
		float minAttackDamage = 2.6f * GetMultiplyRatioForBoss(level, rebirthCount);
		float maxAttackDamage = 3.2f * GetMultiplyRatioForBoss(level, rebirthCount);	

		Stats stats = Stats.CreateBasedStats();		
		stats.minAttack.Set(minAttackDamage, minAttackDamage);
		stats.maxAttack.Set(maxAttackDamage, maxAttackDamage);
		stats.health.Set(hitPoint, hitPoint);
		
		return stats;	
	}
	
	/// <summary>
	/// Uses the same offset, curve and constants as GetStatsForMeleeBoss, so both boss types get
	/// identical stats for the same level and universe.
	/// </summary>
	public static Stats GetStatsForRangeBoss(int level, int rebirthCount){
		
		level = level + 20;
		
		float hitPoint = 1000 * GetMultiplyRatioForBoss(level, rebirthCount);
		
		float minAttackDamage = 2.6f * GetMultiplyRatioForBoss(level, rebirthCount);
		float maxAttackDamage = 3.2f * GetMultiplyRatioForBoss(level, rebirthCount);	
		
		Stats	stats = Stats.CreateBasedStats();
		stats.minAttack.Set(minAttackDamage, minAttackDamage);
		stats.maxAttack.Set(maxAttackDamage, maxAttackDamage);
		stats.health.Set(hitPoint, hitPoint);
			
		return stats;	
	}	
	
}
