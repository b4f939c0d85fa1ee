/*
 * Maps each hero class key from GameContants.HeroClass to a localized class name that is assigned
 * in the Unity inspector. Init builds the lookup from the serialized fields. Init must run before
 * GetLocalizedHeroClass, which only indexes that dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizedHeroClass : MonoBehaviour
{
	/// <summary>
	/// Each field is serialized so it can be set in the inspector. Init pairs each one with its
	/// matching HeroClass value.
	/// </summary>
	[SerializeField]
	private I2.Loc.LocalizedString knightLocalizedClass;
	[SerializeField]
	private I2.Loc.LocalizedString thiefLocalizedClass;
	[SerializeField]
	private I2.Loc.LocalizedString priestLocalizedClass;
	[SerializeField]
	private I2.Loc.LocalizedString archerLocalizedClass;
	[SerializeField]
	private I2.Loc.LocalizedString wizardLocalizedClass;
	[SerializeField]
	private I2.Loc.LocalizedString barbarianLocalizedClass;
	[SerializeField]
	private I2.Loc.LocalizedString druidLocalizedClass;
	[SerializeField]
	private I2.Loc.LocalizedString paladinLocalizedClass;
	[SerializeField]
	private I2.Loc.LocalizedString templarLocalizedClass;
	[SerializeField]
	private I2.Loc.LocalizedString necromancerLocalizedClass;

	/// <summary>
	/// Null until Init runs; each call to Init replaces it with a new dictionary.
	/// </summary>
	private Dictionary<string, I2.Loc.LocalizedString> localizedHeroClasses;

	public void Init()
	{
		// The collection initializer calls Add, so two HeroClass values with equal strings would
		// throw ArgumentException here.
		localizedHeroClasses = new Dictionary<string, I2.Loc.LocalizedString>
		{
			{ GameContants.HeroClass.Knight.Value, knightLocalizedClass },
			{ GameContants.HeroClass.Thief.Value, thiefLocalizedClass },
			{ GameContants.HeroClass.Priest.Value, priestLocalizedClass },
			{ GameContants.HeroClass.Archer.Value, archerLocalizedClass },
			{ GameContants.HeroClass.Wizard.Value, wizardLocalizedClass },
			{ GameContants.HeroClass.Barbarian.Value, barbarianLocalizedClass },
			{ GameContants.HeroClass.Druid.Value, druidLocalizedClass },
			{ GameContants.HeroClass.Paladin.Value, paladinLocalizedClass },
			{ GameContants.HeroClass.Templar.Value, templarLocalizedClass },
			{ GameContants.HeroClass.Necromancer.Value, necromancerLocalizedClass }
		};
	}

	public I2.Loc.LocalizedString GetLocalizedHeroClass(string heroClass)
	{
		// The indexer throws KeyNotFoundException for any class outside the ten keys added in
		// Init.
		return localizedHeroClasses[heroClass];
	}
}
