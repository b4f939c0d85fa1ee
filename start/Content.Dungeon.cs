// The dungeon's content: monster prefabs in five themes, the ten bosses with their artifacts, the health regen
// passive, what the hero prefabs need to fight (range, skill values, summons) and the gameplay screen's slots.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Monsters of each theme: name and monster type.</summary>
	static readonly (string, string)[][] DungeonThemes = {
		new[] { ("Rat", "MeleeWeak"), ("Goblin", "MeleeStrong"), ("GoblinArcher", "RangeWeak") },
		new[] { ("Skeleton", "MeleeWeak"), ("SkeletonKnight", "MeleeStrong"), ("SkeletonMage", "RangeStrong") },
		new[] { ("Slime", "MeleeWeak"), ("Orc", "MeleeStrong"), ("OrcShaman", "RangeWeak") },
		new[] { ("Spider", "MeleeWeak"), ("Golem", "MeleeStrong"), ("DarkElf", "RangeStrong") },
		new[] { ("Imp", "MeleeWeak"), ("Hellhound", "MeleeStrong"), ("Warlock", "RangeStrong"), ("Gargoyle", "MiniMeleeBoss") }
	};

	/// <summary>The boss of each hundred floors, in GameContants' boss order, and its attack.</summary>
	static readonly (string, Type)[] DungeonBosses = {
		("Ogre", typeof(OgreAttack)), ("Minotaur", typeof(MinotaurAttack)), ("Troll", typeof(TrollAttack)),
		("Vampire", typeof(VampireAttack)), ("Helion", typeof(HelionAttack)), ("Red Demon", typeof(DemonRedAttack)),
		("Ogre King", typeof(OgreAttack)), ("Minotaur Lord", typeof(MinotaurAttack)), ("Troll Chief", typeof(TrollAttack)),
		("Vampire Lord", typeof(VampireAttack))
	};

	/// <summary>Classes that strike from afar, and their range in cells.</summary>
	static readonly Dictionary<string, int> HeroRanges = new Dictionary<string, int> {
		{ "ARCHER", 4 }, { "WIZARD", 3 }, { "PRIEST", 3 }, { "DRUID", 3 }
	};

	static partial void BuildDungeonData(GameDataManager data)
	{
		Transform root = data.transform;
		data.passiveHealthRegenPrefab = Child("PassiveHealthRegenPrefab", root).AddComponent<PassiveHealthRegen>();
		data.dungeonPresets = DungeonThemes.Select((theme, index) =>
		{
			DungeonPreset preset = Child("DungeonPreset" + index, root).AddComponent<DungeonPreset>();
			preset.monsterPrefabs = theme.Select(monster => BuildMonster(monster.Item1, monster.Item2, preset.transform)).ToList();
			return preset;
		}).ToList();

		List<string> bossKeys = GameContants.GetBossList();
		data.bosses = bossKeys.Select((key, index) => BuildBoss(key, DungeonBosses[index].Item1, DungeonBosses[index].Item2, root)).ToList();
		data.bossEquipments = bossKeys.Select(key =>
		{
			BossEquipment equipment = Child(key + "Equipment", root).AddComponent<BossEquipment>();
			equipment.icons = Sprites(key + "_artifact", 4);
			return equipment;
		}).ToList();

		foreach (Hero hero in data.heroPrefabs)
		{
			PrepareHeroForBattle(hero);
		}
	}

	static Monster BuildMonster(string name, string monsterType, Transform parent)
	{
		GameObject prefab = Child(name.Replace(" ", "") + "Prefab", parent);
		prefab.AddComponent<SpriteRenderer>();
		prefab.AddComponent<SpriteAnimation>().sprites = Sprites(name, 4);
		bool ranged = monsterType.StartsWith("Range");
		if (ranged)
		{
			prefab.AddComponent<CountRangeAttack>().maxCount = 2;
		}
		else
		{
			prefab.AddComponent<Attack>();
		}
		Monster monster = prefab.AddComponent<Monster>();
		monster.monsterType = monsterType;
		monster.unitName = name;
		monster.unitType = Unit.UnitType.Monster;
		monster.stats = new Stats { attackRange = ranged ? 3 : 1 };
		Player.Fill(prefab);
		return monster;
	}

	/// <summary>A boss stands still and reaches every hero; the Helion carries its seven swords, the vampire its bats.</summary>
	static Boss BuildBoss(string key, string name, Type attack, Transform parent)
	{
		GameObject prefab = Child(key + "Prefab", parent);
		prefab.AddComponent<SpriteRenderer>();
		prefab.AddComponent<SpriteAnimation>().sprites = Sprites(key, 4);
		Component attackComponent = prefab.AddComponent(attack);
		if (attackComponent is OgreAttack ogre)
		{
			ogre.soundFXImpact = "boss_impact";
			ogre.soundFXStunImpact = "boss_stun_impact";
		}
		if (attack == typeof(HelionAttack))
		{
			PassiveHelionSword swords = prefab.AddComponent<PassiveHelionSword>();
			List<GameObject> swordObjects = Enumerable.Range(0, 7).Select(i =>
			{
				GameObject sword = Child("Sword" + i, prefab.transform);
				sword.AddComponent<SpriteRenderer>();
				sword.SetActive(false);
				return sword;
			}).ToList();
			SetSerialized(swords, "swords", swordObjects);
			SetSerialized(attackComponent, "swordSoundEffect", "sword_slash");
			SetSerialized(attackComponent, "activateSwordSoundEffect", "sword_activate");
		}
		if (attack == typeof(VampireAttack))
		{
			Monster bat = BuildMonster("Bat", GameContants.MonsterType.MeleeWeak.Value, prefab.transform);
			SetSerialized(attackComponent, "batPrefab", bat);
		}
		Boss boss = prefab.AddComponent<Boss>();
		boss.bossKey = key;
		boss.unitName = name;
		boss.monsterType = GameContants.MonsterType.MeleeBoss.Value;
		boss.unitType = Unit.UnitType.Monster;
		boss.stats = new Stats { attackRange = DungeonBuilder.Width + DungeonBuilder.Height };
		Player.Fill(prefab);
		return boss;
	}

	/// <summary>
	/// What a hero prefab needs in a fight: its range, the skill values per skill level (10 levels) and a summon that
	/// can fight.
	/// </summary>
	static void PrepareHeroForBattle(Hero hero)
	{
		hero.unitType = Unit.UnitType.Hero;
		hero.stats = new Stats { attackRange = HeroRanges.TryGetValue(hero.heroClass, out int range) ? range : 1 };
		FillSkillValues(hero);
		if (hero is Archer)
		{
			// Critical damage over this ratio scales the silver arrow's share: a 100% crit damage gives the share itself.
			SetSerialized(hero, "critDamageBonusRatio", 100f);
		}

		if (hero is Druid)
		{
			GameObject prefab = Child("DruidProtectorPrefab", hero.transform);
			prefab.AddComponent<SpriteRenderer>();
			prefab.AddComponent<SpriteAnimation>().sprites = Sprites("DruidProtector", 4);
			prefab.AddComponent<DruidProtectorAttack>();
			prefab.AddComponent<Stunable>();
			DruidProtector protector = prefab.AddComponent<DruidProtector>();
			protector.heroClass = GameContants.HeroClass.DruidProtector.Value;
			protector.unitName = "DruidProtector";
			protector.stats = new Stats();
			Player.Fill(prefab);
			SetSerialized(hero, "protectorPrefab", protector);
		}
	}

	/// <summary>Every empty per-level value list of the class: 10 rising values (5 to 50 for rates, 1 to 10 for counts).</summary>
	static void FillSkillValues(Hero hero)
	{
		for (Type type = hero.GetType(); type != typeof(Hero); type = type.BaseType)
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				object value = field.GetValue(hero);
				if (field.FieldType == typeof(List<float>) && (value == null || ((List<float>)value).Count == 0))
				{
					field.SetValue(hero, Enumerable.Range(1, GameContants.Values.MAX_SKILL_LEVEL).Select(i => i * 5f).ToList());
				}
				else if (field.FieldType == typeof(List<int>) && (value == null || ((List<int>)value).Count == 0))
				{
					field.SetValue(hero, Enumerable.Range(1, GameContants.Values.MAX_SKILL_LEVEL).ToList());
				}
			}
		}
	}

	static partial void BuildGameplayContent(GameManager manager)
	{
		GameplayScreen screen = manager.gameplayScreenPrefab;
		screen.hpBars = Enumerable.Range(0, 4).Select(i =>
		{
			HpBar bar = Child("HpBar" + i, screen.transform).AddComponent<HpBar>();
			Player.Fill(bar.gameObject);
			bar.gameObject.SetActive(false);
			return bar;
		}).ToList();

		screen.heroPanels = Enumerable.Range(0, 4).Select(i =>
		{
			HeroGameplayPanel panel = Child("HeroPanel" + i, screen.transform).AddComponent<HeroGameplayPanel>();
			Player.Fill(panel.gameObject);
			panel.heroImage.gameObject.AddComponent<ImageAnimation>();
			return panel;
		}).ToList();

		BossPanel bossPanel = screen.bossPanel;
		bossPanel.equipqmentIcons = Enumerable.Range(0, 4).Select(i =>
		{
			Image icon = Child("Artifact" + i, bossPanel.transform).AddComponent<Image>();
			icon.gameObject.AddComponent<_2dxFX_Color>();
			return icon;
		}).ToList();
		bossPanel.statTexts = Enumerable.Range(0, 4).Select(i => Child("ArtifactStat" + i, bossPanel.transform).AddComponent<Text>()).ToList();
		Player.Fill(bossPanel.gameObject);

		// The hero screen opens over the run when its opener shows it; the boss's name hides with the boss's bar,
		// which SetBoss shows.
		screen.prepareHeroScreen.gameObject.SetActive(false);
		screen.bossName.transform.SetParent(screen.bossHpPanel.transform);
		screen.bossHpPanel.SetActive(false);
	}
}
