// The scenes of the game as the missing scene files would hold them: the boot objects, the screens and the content
// the code indexes into, with plain values and blank art. Objects are built inactive, given their values, then
// woken, as a scene load does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Components a hero class looks for on its own object.</summary>
	static readonly Dictionary<string, Type[]> HeroParts = new Dictionary<string, Type[]> {
		{ "Knight", new[] { typeof(PassiveKnightDamageReflection) } },
		{ "Priest", new[] { typeof(PriestHeal) } },
		{ "Thief", new[] { typeof(PassiveThiefAvoid), typeof(PassiveThiefBonusEvasion) } }
	};

	static readonly Type[] BootManagers = {
		typeof(PurchaseManager), typeof(RunePrefabManager), typeof(SoundManager), typeof(MusicManager),
		typeof(MonetizationManager), typeof(GooglePlayGameManager), typeof(AuraManager)
	};

	/// <summary>The loading scene: the boot objects that outlive scene loads, then the screens.</summary>
	public static void BuildFirstScene()
	{
		Player.scenes[GameContants.LOADING_SCENE_NAME] = BuildScreens;
		BuildBoot();
		BuildScreens();
	}

	static void BuildBoot()
	{
		Make<Camera>("Main Camera", null).gameObject.SetActive(true);
		GameDataManager data = Make<GameDataManager>("GameDataManager", null);
		data.gameObject.AddComponent<LocalizedHeroClass>();
		BuildData(data);
		data.gameObject.SetActive(true);
		foreach (Type type in BootManagers)
		{
			GameObject manager = new GameObject(type.Name);
			manager.SetActive(false);
			Component component = manager.AddComponent(type);
			if (component is RunePrefabManager runes)
			{
				runes.runePrefabs = BuildRunes(manager.transform);
			}
			manager.SetActive(true);
		}
		BuildServiceContent();
	}

	/// <summary>GameManager with the screen templates and the castle, and the dungeon's GameplayManager.</summary>
	static void BuildScreens()
	{
		GameManager manager = Make<GameManager>("GameManager", null);
		Player.Fill(manager.gameObject);
		BuildScreenContent(manager);
		manager.gameObject.SetActive(true);
		Make<GameplayManager>("GameplayManager", null).gameObject.SetActive(true);
	}

	static void BuildData(GameDataManager data)
	{
		Transform root = data.transform;
		data.heroPrefabs = GameContants.GetAllHeroClass().Select(heroClass => BuildHero(heroClass, root)).ToList();
		data.heroSkillUpgrades = GameContants.GetAllHeroClass().Select(heroClass => BuildSkillUpgrades(heroClass, root)).ToList();
		data.conversationLists = BuildConversations(root);
		BuildDungeonData(data);
	}

	// Each area's content lives in a file of its own (Content.<Area>.cs).
	static partial void BuildDungeonData(GameDataManager data);
	static partial void BuildCastleContent(GameManager manager);
	static partial void BuildGameplayContent(GameManager manager);
	static partial void BuildEquipmentContent(GameManager manager);
	static partial void BuildPanelContent(GameManager manager);
	static partial void BuildServiceContent();

	static Hero BuildHero(string heroClass, Transform parent)
	{
		string name = TypeName(heroClass);
		GameObject prefab = Child(name + "Prefab", parent);
		prefab.AddComponent<SpriteRenderer>();
		prefab.AddComponent<SpriteAnimation>().sprites = Sprites(name, 4);
		Type attack = GameType(name + "Attack");
		if (attack != null)
		{
			prefab.AddComponent(attack);
		}
		// a class without an attack of its own strikes in melee
		if (attack == null || !typeof(Attack).IsAssignableFrom(attack))
		{
			prefab.AddComponent<Attack>();
		}
		// what the bosses do to a hero: the ogre's stun, the minotaur's roar
		prefab.AddComponent<Stunable>();
		prefab.AddComponent<DamageReductionDebuff>();
		if (HeroParts.TryGetValue(name, out Type[] parts))
		{
			foreach (Type part in parts)
			{
				prefab.AddComponent(part);
			}
		}
		Hero hero = (Hero)prefab.AddComponent(GameType(name));
		hero.heroClass = heroClass;
		hero.unitName = name;
		Player.Fill(prefab);
		return hero;
	}

	static HeroSkillUpgradeList BuildSkillUpgrades(string heroClass, Transform parent)
	{
		string name = TypeName(heroClass);
		HeroSkillUpgradeList list = Child(name + "SkillUpgrades", parent).AddComponent<HeroSkillUpgradeList>();
		string[] slots = { "First", "Second", "Third", "Forth" };
		list.heroSkillUpgrades = slots.Select((slot, index) =>
		{
			HeroSkillUpgrade upgrade = (HeroSkillUpgrade)list.gameObject.AddComponent(GameType(name + slot + "SkillUpgrade"));
			upgrade.skillIndex = index;
			// The card's terms, in the form of the keys the code itself uses (skill_info_knight_0_description).
			string term = "skill_info_" + heroClass.ToLowerInvariant() + "_" + index + "_";
			foreach (var (field, part) in new[] { ("skillName", "name"), ("localizedInfo", "description"), ("localizedBonusString", "bonus") })
			{
				SetSerialized(upgrade, field, (I2.Loc.LocalizedString)(term + part));
			}
			return upgrade;
		}).ToList();
		return list;
	}

	/// <summary>One list per tutorial, in GameContants' tutorial order; texts come from the I2 term of each step.</summary>
	static List<ConversationList> BuildConversations(Transform parent)
	{
		var lists = new List<ConversationList>();
		foreach (var (term, steps) in Tutorials)
		{
			ConversationList list = Child(term, parent).AddComponent<ConversationList>();
			list.localizationTerm = term;
			for (int i = 0; i < steps; i++)
			{
				ConversationData step = Child(term + "_" + i, list.transform).AddComponent<ConversationData>();
				step.tag = TutorialTags.TryGetValue((term, i), out string tag) ? tag : "";
				step.hasCondition = step.tag.Length > 0;
				step.speakerSprites = Sprites(term, 2);
			}
			lists.Add(list);
		}
		return lists;
	}

	static List<RunePrefab> BuildRunes(Transform parent)
	{
		return Enum.GetValues(typeof(GameContants.RUNE_TYPE)).Cast<GameContants.RUNE_TYPE>()
			.Where(type => type != GameContants.RUNE_TYPE.NONE)
			.Select(type =>
			{
				RunePrefab rune = Child("Rune" + type + "Prefab", parent).AddComponent<RunePrefab>();
				rune.runeType = type;
				rune.fullName = rune.shortName = type.ToString();
				return rune;
			}).ToList();
	}

	// ---- helpers

	/// <summary>A new inactive root (or child) object carrying T.</summary>
	static T Make<T>(string name, Transform parent) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null)
		{
			go.transform.SetParent(parent);
		}
		return go.AddComponent<T>();
	}

	/// <summary>A child object; a prefab (by its name) stays inactive, as an asset is not part of the scene.</summary>
	static GameObject Child(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		if (name.EndsWith("Prefab"))
		{
			Player.Prefab(go);
		}
		go.transform.SetParent(parent);
		return go;
	}

	static List<Sprite> Sprites(string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => new Sprite { name = name + "_" + i }).ToList();
	}

	/// <summary>"KNIGHT" to "Knight", the class of that name.</summary>
	static string TypeName(string key)
	{
		return key.Substring(0, 1) + key.Substring(1).ToLowerInvariant();
	}

	static Type GameType(string name)
	{
		return typeof(GameManager).Assembly.GetType(name);
	}
}
