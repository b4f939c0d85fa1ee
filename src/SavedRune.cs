/*
 * Models a saved rune as a type string plus an integer rank and turns it into a Stats bonus.
 * GenerateValue derives the rune's value string from its rank with one formula per type. GetStats
 * first rewrites value that way, then dispatches on runeType to a builder that reads the numbers
 * back out of the string into one Stats field. Types are matched by string equality against
 * GameContants.GetRuneTypeString, so runeType must hold exactly those strings, and an unmatched
 * type yields an empty Stats.
 */
using System.Collections.Generic;
using UnityEngine;

public class SavedRune : SavedItem
{
	/// <summary>
	/// Kept as the string form of a RUNE_TYPE rather than the enum; every dispatch compares against
	/// GameContants.GetRuneTypeString.
	/// </summary>
	public string runeType;
	public int rank;
	/// <summary>
	/// Text form of the bonus, for example "3~6" for damage or "4" for crit at rank 3; GetStats
	/// overwrites it from rank.
	/// </summary>
	private string value;
	
	private Dictionary<GameContants.RUNE_TYPE, string> RUNE_NAME = GameContants.RUNE_NAME;

	/// <summary>
	/// Leaves rank at 0 and value null with type NONE, which matches none of the listed types, so
	/// GetStats returns an empty Stats.
	/// </summary>
	public SavedRune()
	{
		runeType = GameContants.GetRuneTypeString (GameContants.RUNE_TYPE.NONE);
	}

	public SavedRune(string runeType, string value)
	{
		this.runeType = runeType;
		this.value = value;
		// Random.Range with int arguments excludes the upper bound, so rank is 0 to 9; the
		// supplied value lasts only until GetStats regenerates it.
		rank = UnityEngine.Random.Range (0, 10);
	}
	
	public SavedRune (string runeType, int rank)
	{
		this.runeType = runeType;
		this.rank = rank;
		// Derives value from rank at once, so GetValue matches rank even before any GetStats call.
		value = GenerateValue ();
	}
	
	public static SavedRune CreateRandomSavedRune()
	{
		string type = GameContants.GetRuneTypeString (GameContants.GetRandomRuneType());
		SavedRune savedRune;
		// Damage runes start with a two-part value and the others with a single number; GetStats
		// replaces both with rank-based values.
		if(type.Equals (GameContants.GetRuneTypeString(GameContants.RUNE_TYPE.DMG)))
		{
			savedRune = new SavedRune(type, "1-1");
		}
		else
		{
			savedRune = new SavedRune(type, "1"); 
		}
		return savedRune;
	}
	
	public string GetValue()
	{
		return value;
	}
	
	public override Stats GetStats ()
	{
		Stats s = new Stats ();
		
		// Regenerating first makes the parse-based builders below read a value that matches the
		// current rank, not whatever a constructor stored.
		value = GenerateValue ();
		
		if(runeType.Equals (GameContants.GetRuneTypeString (GameContants.RUNE_TYPE.DMG)))
		{
			s = GetStatsFromDamageRune();
		}
		else if(runeType.Equals (GameContants.GetRuneTypeString (GameContants.RUNE_TYPE.CRIT)))
		{
			s = GetStatsFromCritRune();
		}
		else if(runeType.Equals (GameContants.GetRuneTypeString (GameContants.RUNE_TYPE.CRIT_DMG)))
		{
			s = GetStatsFromCritDamageRune();
		}
		else if(runeType.Equals (GameContants.GetRuneTypeString (GameContants.RUNE_TYPE.HP)))
		{
			s = GetStatsFromHealthRune();
		}
		else if(runeType.Equals (GameContants.GetRuneTypeString (GameContants.RUNE_TYPE.HP_REG)))
		{
			s = GetStatsFromHealthRegenRune();
		}
		else if(runeType.Equals (GameContants.GetRuneTypeString (GameContants.RUNE_TYPE.DMG_RED)))
		{
			s = GetStatsFromDamageReductionRune();
		}
		else if(runeType.Equals (GameContants.GetRuneTypeString (GameContants.RUNE_TYPE.EVA)))
		{
			s = GetStatsFromEvasionRune();
		}
		else if(runeType.Equals (GameContants.GetRuneTypeString (GameContants.RUNE_TYPE.GOLD)))
		{
			s = GetStatsFromGoldRune();
		}
		else if(runeType.Equals (GameContants.GetRuneTypeString (GameContants.RUNE_TYPE.EXP)))
		{
			s = GetStatsFromExpRune();
		}
			
		return s;
	}
	
	/// <summary>
	/// Maps runeType to its formula; an unlisted type yields string.Empty.
	/// </summary>
	private string GenerateValue()
	{
		string generatedValue = string.Empty;
		
		if(runeType.Equals (GameContants.GetRuneTypeString (GameContants.RUNE_TYPE.DMG)))
		{
			generatedValue = GenerateValueFromDamageRune ();
		}
		else if(runeType.Equals (GameContants.GetRuneTypeString (GameContants.RUNE_TYPE.CRIT)))
		{
			generatedValue = GenerateValueFromCritRune ();
		}
		else if(runeType.Equals (GameContants.GetRuneTypeString (GameContants.RUNE_TYPE.CRIT_DMG)))
		{
			generatedValue = GenerateValueFromCritDamageRune ();
		}
		else if(runeType.Equals (GameContants.GetRuneTypeString (GameContants.RUNE_TYPE.HP)))
		{
			generatedValue = GenerateValueFromHealthRune ();
		}
		else if(runeType.Equals (GameContants.GetRuneTypeString (GameContants.RUNE_TYPE.HP_REG)))
		{
			generatedValue = GenerateValueFromHealthRegenRune ();
		}
		else if(runeType.Equals (GameContants.GetRuneTypeString (GameContants.RUNE_TYPE.DMG_RED)))
		{
			generatedValue = GenerateValueFromDamageReductionRune ();
		}
		else if(runeType.Equals (GameContants.GetRuneTypeString (GameContants.RUNE_TYPE.EVA)))
		{
			generatedValue = GenerateValueFromEvasionRune ();
		}
		else if(runeType.Equals (GameContants.GetRuneTypeString (GameContants.RUNE_TYPE.GOLD)))
		{
			generatedValue = GenerateValueFromGoldRune ();
		}
		else if(runeType.Equals (GameContants.GetRuneTypeString (GameContants.RUNE_TYPE.EXP)))
		{
			generatedValue = GenerateValueFromExpRune ();
		}
		
		return generatedValue;
	}
	
	private string GenerateValueFromDamageRune ()
	{
		// Damage spans rank to twice rank: rank 3 gives "3~6" and rank 0 gives "0~0".
		float minValue = 1f * rank;
		float maxValue = 2f * rank;
				
		return string.Format ("{0}~{1}", minValue, maxValue);
	}
	
	private string GenerateValueFromCritRune()
	{
		// Adds 1 to rank, as evasion does, so the value is never below 1: rank 3 gives 4.
		float value = 1f + rank;
		
		return string.Format ("{0}", value);
	}
	
	private string GenerateValueFromCritDamageRune()
	{
		// Offset of 9: rank 3 gives 12.
		float value = 9f + rank;
		
		return string.Format ("{0}", value);
	}
	
	private string GenerateValueFromHealthRune()
	{
		// Rank 3 gives 45.
		float value = 15f * rank;
		
		return string.Format ("{0}", value);
	}
	
	private string GenerateValueFromHealthRegenRune()
	{
		float value = 1f * rank;
		
		return string.Format ("{0}", value);
	}
	
	private string GenerateValueFromEvasionRune()
	{
		float value = 1f + rank;
		
		return string.Format ("{0}", value);
	}
	
	private string GenerateValueFromDamageReductionRune ()
	{
		float value = 1f * rank;
		
		return string.Format ("{0}", value);
	}
	
	private string GenerateValueFromGoldRune()
	{
		// Gold and exp both use 5 per rank: rank 3 gives 15.
		float value = 5f * rank;
		
		return string.Format ("{0}", value);
	}
	
	private string GenerateValueFromExpRune()
	{
		float value = 5f * rank;
		
		return string.Format ("{0}", value);
	}
	
	private Stats GetStatsFromDamageRune ()
	{
		Stats s = new Stats ();
		// Recomputes the range instead of reading this.value and splits on the same '~' the
		// formatter writes, so range has two parts.
		string[] range = GenerateValueFromDamageRune ().Split('~');
		
		float min = float.Parse (range [0]);
		float max = float.Parse (range [1]);
		s.minAttack.Set (min, min);
		s.maxAttack.Set (max, max);
		
		return s;
	}
	
	private Stats GetStatsFromCritRune()
	{
		Stats s = new Stats ();
		// Parses the string GetStats just regenerated; the local shadows the field, hence
		// this.value.
		float value = float.Parse (this.value);
		s.criticalChance.Set (value, value);
		return s;
	}
	
	private Stats GetStatsFromCritDamageRune()
	{
		Stats s = new Stats ();
		float value = float.Parse (this.value);
		s.criticalDamage.Set (value, value);
		return s;
	}
	
	private Stats GetStatsFromHealthRune()
	{
		Stats s = new Stats ();
		float value = float.Parse (this.value);
		s.health.Set (value, value);
		return s;
	}
	
	private Stats GetStatsFromHealthRegenRune()
	{
		Stats s = new Stats ();
		float value = float.Parse (this.value);
		s.healthRegenPercentage.Set (value, value);
		return s;
	}
	
	private Stats GetStatsFromEvasionRune()
	{
		Stats s = new Stats ();
		float value = float.Parse (this.value);
		s.evasionChance.Set (value, value);
		return s;
	}
	
	private Stats GetStatsFromDamageReductionRune()
	{
		Stats s = new Stats ();
		float value = float.Parse (this.value);
		s.damageReduction.Set (value, value);
		return s;
	}
	
	private Stats GetStatsFromGoldRune()
	{
		Stats s = new Stats ();
		float value = float.Parse (this.value);
		s.goldBonus.Set (value, value);
		return s;
	}
	
	private Stats GetStatsFromExpRune()
	{
		Stats s = new Stats ();
		return s;
	}
}
