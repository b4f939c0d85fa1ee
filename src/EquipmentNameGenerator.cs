/*
 * Random display names for chest items, built from the word lists in the "names" part of
 * Resources/equipment.json. Enchanted names grow with the number of enchanted bonuses; legendary
 * names take a legendary title and epithet. The names are stored in the save as plain text.
 */
using System.Collections.Generic;

public class EquipmentNameGenerator
{
	/// <summary>
	/// Words for each subtype, e.g. Sword: Sword, Blade, Saber.
	/// </summary>
	public Dictionary<string, List<string>> nouns;
	public List<string> enchantedPrefixes;
	public List<string> enchantedSuffixes;
	public List<string> legendaryPrefixes;
	public List<string> legendarySuffixes;

	/// <summary>
	/// 1 bonus: "Sharp Blade"; 2: "Sharp Blade of the Fox"; 3 or more: "Sharp Swift Blade of the Fox".
	/// </summary>
	public string GetRandomEnchantedName(string subType, int enchantedBonusCount)
	{
		string name = GetNoun(subType);
		if (enchantedBonusCount >= 3)
		{
			name = PickOne(enchantedPrefixes) + " " + name;
		}
		if (enchantedBonusCount >= 1)
		{
			name = PickOne(enchantedPrefixes) + " " + name;
		}
		if (enchantedBonusCount >= 2)
		{
			name += " " + PickOne(enchantedSuffixes);
		}
		return name;
	}

	/// <summary>
	/// e.g. "Nightfall Lance of the Old Gods".
	/// </summary>
	public string GetRandomLegendaryName(string subType)
	{
		return PickOne(legendaryPrefixes) + " " + GetNoun(subType) + " " + PickOne(legendarySuffixes);
	}

	/// <summary>
	/// A subtype without words of its own is named by its key.
	/// </summary>
	private string GetNoun(string subType)
	{
		List<string> words;
		if (nouns != null && nouns.TryGetValue(subType, out words) && words.Count > 0)
		{
			return PickOne(words);
		}
		return subType;
	}

	private static string PickOne(List<string> words)
	{
		return words[UnityEngine.Random.Range(0, words.Count)];
	}
}
