// Content of the equipment, upgrade and menu panels that their code indexes into: inventory and shop
// slots, chest rows, boss panels, party upgrade rows, rune shop items, loading tips and the main menu's lists.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The party upgrade rows, in GameContants' party upgrade order.</summary>
	static readonly Type[] PartyUpgradeItems = {
		typeof(ReloadButtonUpgrade), typeof(HeroPoolUpgrade), typeof(ExpMultiplierBonusUpgrade), typeof(GoldBonusUpgrade),
		typeof(CostReductionUpgrade), typeof(OfflineGoldBonus), typeof(GameSpeedUpgrade), typeof(HireAllUpgrade),
		typeof(SaveEquipmentUpgrade), typeof(AutoRestartUpgrade), typeof(ConvertGoldToGem), typeof(ShardBonusUpgrade),
		typeof(ShardFactoryUpgrade), typeof(WarpUpgrade)
	};

	static partial void BuildEquipmentContent(GameManager manager)
	{
		PartyScreen party = manager.partyScreenPrefab;
		ShareEquipmentPanels(party);
		// Inventory pages: slot 0 of the party member's list is the equipped item, then 15 a page; the shop's 16.
		InventorySlots(party.promptPlayPanel.inventoryPanel.slotPanel);
		InventorySlots(party.equipmentShopPanel.shopInventoryPanel.slotPanel);

		ShopPanel shop = party.equipmentShopPanel.shopPanel;
		for (int i = 0; i < 16; i++)
		{
			GameObject slot = Child("Slot" + i, shop.slotPanel);
			slot.AddComponent<Button>();
			Child("Icon", slot.transform).AddComponent<Image>();
		}
		// The mysterious chest's 20 tiers, five a row.
		shop.mysteriousChestListPanel.rows = Enumerable.Range(0, 4).Select(row =>
		{
			RectTransform rowTransform = (RectTransform)Child("Row" + row, shop.mysteriousChestListPanel.transform).transform;
			for (int i = 0; i < 5; i++)
			{
				Transform tier = Child("Tier" + (row * 5 + i + 1), rowTransform).transform;
				Child("RankText", tier).AddComponent<Text>();
				Child("PriceText", tier).AddComponent<Text>();
			}
			return rowTransform;
		}).ToList();

		// The combine panel, hidden beside the equipment shop until its button shows it.
		Transform beside = party.equipmentShopPanel.transform.parent;
		CombineEquipmentPanel combine = Child("CombineEquipmentPanel", beside).AddComponent<CombineEquipmentPanel>();
		Player.Fill(combine.gameObject);
		combine.gameObject.SetActive(false);

		// One boss panel per boss, each with the boss's four artifacts.
		foreach (string boss in GameContants.GetBossList())
		{
			BossPanel panel = Child(boss, party.artifactPanel.bossPanel.transform).AddComponent<BossPanel>();
			panel.equipqmentIcons = Parts<Image>("Artifact", 4, panel.transform);
			panel.equipqmentIcons.ForEach(icon => icon.gameObject.AddComponent<_2dxFX_Color>());
			panel.statTexts = Parts<Text>("ArtifactStat", 4, panel.transform);
			Player.Fill(panel.gameObject);
		}
	}

	static partial void BuildPanelContent(GameManager manager)
	{
		PartyScreen party = manager.partyScreenPrefab;
		BuildPartyUpgradeRows(party._partyUpgradePanel);

		// The party sheet's first skill lock effect and the skill lists' four buttons.
		PromptPlayPanel prompt = party.promptPlayPanel;
		prompt.promptHeroPanel.firstSkillIcon.gameObject.AddComponent<_2dxFX_Color>();
		SkillButtons(prompt.heroSkillPanel);
		SkillButtons(party.heroDetailPanel.heroSkillPanel);

		// The rune shop is an overlay of the run, closed until its button opens it.
		ShopScreen runeShop = manager.gameplayScreenPrefab.shopScreen;
		runeShop.gameObject.SetActive(false);
		manager.gameplayScreenPrefab.gameObject.AddComponent<ShopButtonCalls>();
		int runeTypes = (int)GameContants.RUNE_TYPE.NONE;
		for (int i = 0; i < runeTypes; i++)
		{
			Transform item = Child("Rune" + (GameContants.RUNE_TYPE)i, runeShop.runeShopPanel.itemPanel).transform;
			Child("Icon", item).AddComponent<Image>();
			Child("NameText", item).AddComponent<Text>();
			Child("PriceText", item).AddComponent<Text>();
		}

		// Loading tips: the first is the one shown before floor 10.
		TutorialLoadingScreen loading = manager.tutorialLoadingScreenPrefab;
		string[] tips = { "Tap the portal to enter the dungeon.", "Heroes gain levels from battle.", "Visit the merchant for upgrades." };
		SetSerialized(loading, "templates", tips.Select((tip, i) =>
		{
			TutorialTemplate template = Child("Tip" + i, loading.transform).AddComponent<TutorialTemplate>();
			SetSerialized(template, "icon", new Sprite { name = "tip_" + i });
			SetSerialized(template, "tutorialText", tip);
			SetSerialized(template, "localizedTutorialString", (I2.Loc.LocalizedString)("loading_tip_" + i));
			return template;
		}).ToList());

		// The setting panel's labels, by their terms.
		party.settingPanel.musicOnString = "setting_menu_music_on";
		party.settingPanel.musicOffString = "setting_menu_music_off";
		party.settingPanel.soundFxOnString = "setting_menu_sound_fx_on";
		party.settingPanel.soundFxOffString = "setting_menu_sound_fx_off";

		BuildMainMenu(manager.mainMenuScreenPrefab);
		// The hero selection list: a panel prefab per class.
		manager.heroSelectionScreenPrefab.heroSelectionPanelsPrefabs = GameContants.GetAllHeroClass()
			.Select(heroClass => Child(TypeName(heroClass) + "SelectionPanelPrefab", manager.transform).AddComponent<HeroSelectionPanel>()).ToList();
	}

	/// <summary>Row i of upgradeItemPanel carries the PartyUpgradeItem view and the upgrade it shows.</summary>
	static void BuildPartyUpgradeRows(PartyUpgradePanel panel)
	{
		Transform rows = (RectTransform)GetSerialized(panel, "upgradeItemPanel");
		var items = new List<UpgradeItem>();
		for (int i = 0; i < PartyUpgradeItems.Length; i++)
		{
			GameObject row = Child(GameContants.GetAllParyUpgrades()[i], rows);
			row.AddComponent<PartyUpgradeItem>();
			UpgradeItem item = (UpgradeItem)row.AddComponent(PartyUpgradeItems[i]);
			item.icon = new Sprite { name = row.name };
			item.localizedDescription = "party_upgrade_" + row.name.ToLowerInvariant();
			items.Add(item);
			Player.Fill(row);
		}
		SetSerialized(panel, "upgradeItem", items);
	}

	static void BuildMainMenu(MainMenuScreen menu)
	{
		// The first screen shows the main menu; the other steps open from it.
		menu.savedSlotPanel.SetActive(false);
		menu.createHeroPanel.SetActive(false);
		menu.prepareHeroPanel.SetActive(false);
		menu.savedSlots = Parts<SavedSlotPanel>("SavedSlot", 3, menu.savedSlotPanel.transform);
		string[] classes = { "KNIGHT", "THIEF", "WIZARD", "ARCHER", "BARBARIAN", "DRUID", "TEMPLAR", "NECROMANCER" };
		menu.heroPanels = classes.Select(heroClass =>
		{
			HeroCreationPanel panel = Child(TypeName(heroClass), menu.createHeroPanel.transform).AddComponent<HeroCreationPanel>();
			panel.heroClass = heroClass;
			panel.imageAnimation = panel.gameObject.AddComponent<ImageAnimation>();
			Player.Fill(panel.gameObject);
			return panel;
		}).ToList();
		menu.knightSprites = Sprites("Knight", 4);
		menu.thiefSprites = Sprites("Thief", 4);
		menu.wizardSprites = Sprites("Wizard", 4);
		menu.archerSprites = Sprites("Archer", 4);
		menu.barbarianSprites = Sprites("Barbarian", 4);
		menu.druidSprites = Sprites("Druid", 4);
		menu.templarSprites = Sprites("Templar", 4);
		menu.necromancerSprites = Sprites("Necromancer", 4);
	}

	/// <summary>
	/// A scene has one panel where several fields name it; the blank fill gave each field its own.
	/// </summary>
	static void ShareEquipmentPanels(PartyScreen party)
	{
		PromptPlayPanel prompt = party.promptPlayPanel;
		InventoryPanel inventory = prompt.inventoryPanel;
		party.inventoryPanel = Shared(inventory, party.inventoryPanel);
		prompt.promptHeroPanel.inventoryPanel = Shared(inventory, prompt.promptHeroPanel.inventoryPanel);
		inventory.equipmentDetailPanel = Shared(prompt.equipmentDetailPanel, inventory.equipmentDetailPanel);
		prompt.promptHeroPanel.skillPanel = Shared(prompt.heroSkillUpgradePanel, prompt.promptHeroPanel.skillPanel);

		EquipmentShopPanel shop = party.equipmentShopPanel;
		EquipmentShopDetailPanel detail = shop.shopPanel.equipmentShopDetailPanel;
		detail.transform.SetParent(shop.transform);
		shop.shopInventoryPanel.equipmentShopDetailPanel = Shared(detail, shop.shopInventoryPanel.equipmentShopDetailPanel);
		shop.shopPanel.chestEquipmentDetailPanel = Shared(shop.chestEquipmentDetailPanel, shop.shopPanel.chestEquipmentDetailPanel);
		shop.chestPanel.chestEquipmentDetailPanel = Shared(shop.chestEquipmentDetailPanel, shop.chestPanel.chestEquipmentDetailPanel);
		shop.shopPanel.mysteriousChestPanel = Shared(shop.chestPanel.mysteriousChestPanel, shop.shopPanel.mysteriousChestPanel);
		shop.shopPanel.legendaryChestPanel = Shared(shop.chestPanel.legendarychestPanel, shop.shopPanel.legendaryChestPanel);

		// The chest panel's part that only its own Hide turns off.
		shop.chestPanel.mysteriousChestPanel.gameObject.SetActive(true);
	}

	static T Shared<T>(T kept, T blank) where T : Component
	{
		if (blank != kept)
		{
			UnityEngine.Object.Destroy(blank.gameObject);
		}
		return kept;
	}

	static void InventorySlots(Transform slotPanel)
	{
		Parts<InventorySlot>("Slot", 16, slotPanel).ForEach(slot => Player.Fill(slot.gameObject));
	}

	/// <summary>The four skill icons of a skill list, each a button.</summary>
	static void SkillButtons(MonoBehaviour skillPanel)
	{
		List<Button> buttons = Parts<Button>("Skill", 4, skillPanel.transform);
		SetSerialized(skillPanel, "skillButtons", buttons);
		SetSerialized(skillPanel, "skillIcons", buttons.Select(button => button.gameObject.AddComponent<Image>()).ToList());
	}

	/// <summary>count children named prefix0.. carrying T.</summary>
	static List<T> Parts<T>(string prefix, int count, Transform parent) where T : Component
	{
		return Enumerable.Range(0, count).Select(i => Child(prefix + i, parent).AddComponent<T>()).ToList();
	}

	// Serialized private fields, which a scene sets as it sets public ones: the class's own or a base class's.
	static FieldInfo SerializedField(object target, string name)
	{
		FieldInfo field = null;
		for (Type type = target.GetType(); field == null; type = type.BaseType)
		{
			field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}
		return field;
	}

	static object GetSerialized(object target, string name)
	{
		return SerializedField(target, name).GetValue(target);
	}

	static void SetSerialized(object target, string name, object value)
	{
		SerializedField(target, name).SetValue(target, value);
	}
}

/// <summary>
/// The calls a scene wires to GameplayScreen's shop button: it pauses the run and shows the rune shop, whose close
/// button resumes it. A part of the screen, so that every copy of the screen is wired as the scene's is.
/// </summary>
public class ShopButtonCalls : MonoBehaviour
{
	void Awake()
	{
		GameplayScreen screen = GetComponent<GameplayScreen>();
		screen.shopButton.onClick.AddListener(screen.Pause);
		screen.shopButton.onClick.AddListener(() => screen.shopScreen.gameObject.SetActive(true));
	}
}
