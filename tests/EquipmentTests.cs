/*
 * Drives the castle's equipment, shop, chest, artifact and inventory screens through named taps
 * and checks both the panels and the save read back from disk. Returning wraps Launch.ToCastle so
 * each castle test starts on a new data folder with six tutorials marked finished, then lets a
 * test's prepare callback change the save before the castle opens. Its Saved, Inventory and
 * Database properties query GameDataManager.Instance on every access, so after Reload they return
 * whatever the manager then holds. Tests that check persistence act through taps, call Reload, and
 * only then assert on saved state; a few tests skip the castle and call the generators after
 * Launch.Fresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A returning player's castle: every tutorial done, the save changed before the castle opens.</summary>
public static class Returning
{
	/// <summary>
	/// Not cached: each read goes back to GameDataManager.Instance, so code that runs after Reload
	/// sees whatever objects Init left in place rather than ones captured earlier.
	/// </summary>
	public static NewSavedGame Saved => GameDataManager.Instance.GetNewSavedGame();
	public static SavedInventory Inventory => GameDataManager.Instance.GetSavedInventory();
	public static EquipmentDatabase Database => GameDataManager.Instance.equipmentDatabase;

	/// <summary>A launch to the castle of a player past every tutorial.</summary>
	public static PartyScreen ToCastle(Action<NewSavedGame> prepare = null, bool online = false)
	{
		// Launch.ToCastle calls this callback after Fresh has built the first scene and before the
		// tap on LoadingScreen.LoadPartyScren, so the castle first reads a save that already has
		// these tutorials finished.
		return Launch.ToCastle(online, save =>
		{
			// PartyUpgradeTutorialsWaitForTheMinimumGold sets two of these back to false in its
			// own prepare, which only works because prepare runs after this loop.
			foreach (string tutorial in new[] {
				GameContants.Tutorial.MerchantMeetsKnight.Value, GameContants.Tutorial.FirstFight.Value,
				GameContants.Tutorial.UpgradeHero.Value, GameContants.Tutorial.CollectMinGoldForUnlockPartyUpgrade.Value,
				GameContants.Tutorial.IntroducePartyUpgrade.Value, GameContants.Tutorial.UnlockHero.Value })
			{
				save.FinishTutorial(tutorial);
			}
			// The caller's changes run last, so they can override anything set above; a null
			// prepare is skipped.
			prepare?.Invoke(save);
		});
	}

	/// <summary>A tap at a player's pace: the panels it moves have slid into place before the next one.</summary>
	public static void Tap(string target, params string[] args)
	{
		Commands.Tap(target, args);
		// One simulated second after the tap lets panel slides finish; a bare Commands.Tap, as
		// ChestShopReopenedWhileSlidingAwayStaysOpen uses, leaves a panel mid-move.
		Player.Run(1);
	}

	/// <summary>Hires as HirePanel does: the party slot, then the auto-equip.</summary>
	public static int Hire(string heroClass)
	{
		// The slot index returned here is what the ShowPromptHeroPanel taps and
		// GetPartyMemberEquipment calls take later. AutoEquip only sees items already in the
		// inventory, so a test that wants an item worn gives it before hiring.
		int slot = Saved.AssignHeroToPartySlot(heroClass, "Test " + heroClass);
		Inventory.AutoEquip(slot, heroClass);
		return slot;
	}

	/// <summary>Puts the normal item of that rank (or the first ring) in the inventory, as a shop purchase does.</summary>
	public static SavedInventory.SavedEquipment Give(string subType, int rank)
	{
		// The rank argument is a list index into the subtype's normal items, so Give(Sword, 4)
		// inserts the fifth sword, which PricesAndUpgradeBonusFollowTheRules shows reports
		// GetEquipmentRank 5; an index past the list's end throws from the indexer.
		Inventory.InsertToInventory(Database.GetWeaponByType(subType).GetAllNormalEquipment()[rank]);
		// The new item is taken as the inventory's last entry; tests keep this handle to compare
		// its id after Reload.
		return Inventory.inventory.Last();
	}

	/// <summary>The saves as written: read back from disk.</summary>
	public static void Reload()
	{
		// Re-running Init reads the data folder Launch.Fresh chose, so asserts after this see what
		// was saved rather than changes held only in memory.
		GameDataManager.Instance.Init();
	}
}

public class EquipmentTests
{
	static NewSavedGame Saved => Returning.Saved;
	static SavedInventory Inventory => Returning.Inventory;
	static readonly string Knight = GameContants.HeroClass.Knight.Value;
	static readonly string Sword = GameContants.EquipmentSubType.Sword.Value;
	static readonly string Ring = GameContants.EquipmentSubType.Ring.Value;
	static readonly string Weapon = GameContants.EquipmentType.Weapon.Value;

	/// <summary>
	/// Finds a panel by its type's name and casts it; an object of another type under that name
	/// would throw InvalidCastException from the cast.
	/// </summary>
	static T Panel<T>() where T : Component => (T)Commands.Find(typeof(T).Name);

	[Fact]
	public void EquipAndRemoveWeaponAndRingsOnAPartyMember()
	{
		PartyScreen castle = Returning.ToCastle();
		int slot = Returning.Hire(Knight);
		// The sword and ring are given after the hire, so AutoEquip never saw them and the damage
		// text read below belongs to the knight without them.
		SavedInventory.SavedEquipment sword = Returning.Give(Sword, 4);
		SavedInventory.SavedEquipment ring = Returning.Give(Ring, 0);
		Returning.Tap("PartyScreen.OpenPromptPlayPanel");
		Returning.Tap("PartyScreen.ShowPromptHeroPanel", slot.ToString());
		Player.Run(1);
		PromptHeroPanel sheet = castle.promptPlayPanel.promptHeroPanel;
		// The text is kept as a string, so the later check only needs it to differ, not to parse.
		string bareDamage = sheet.damageValueText.text;

		Returning.Tap("PromptPlayPanel.ShowInventoryPanel", Weapon);
		// The tap opens list entry 1; the asserts after Reload expect that entry to be the sword
		// given above.
		Returning.Tap("InventoryPanel.ShowEquipmentPanel", "1");
		Returning.Tap("EquipmentDetailPanel.equipmentButton");
		Returning.Tap("PromptPlayPanel.ShowInventoryPanel", GameContants.EquipmentType.RingFirst.Value);
		Returning.Tap("InventoryPanel.ShowEquipmentPanel", "1");
		Returning.Tap("EquipmentDetailPanel.equipmentButton");
		Player.Run(1);

		Assert.True(sheet.gameObject.activeInHierarchy);
		// Equal text here would mean wearing the sword and ring never reached the sheet's damage
		// line.
		Assert.NotEqual(bareDamage, sheet.damageValueText.text);
		Assert.True(sheet.GetEquipmentStats().maxAttack.Max > 0);
		// Reloading before reading equipments shows the equip was written to disk, not only held
		// in memory.
		Returning.Reload();
		Dictionary<string, int> worn = Inventory.GetPartyMemberEquipment(slot).equipments;
		Assert.Equal(sword.id, worn[Weapon]);
		Assert.Equal(ring.id, worn[GameContants.EquipmentType.RingFirst.Value]);
		Assert.True(Inventory.GetEquipment(sword.id).isEquiped);

		Returning.Tap("PromptPlayPanel.ShowInventoryPanel", Weapon);
		Returning.Tap("InventoryPanel.ShowRemovePanel");
		Returning.Tap("EquipmentDetailPanel.equipmentButton");
		Player.Run(1);

		// Removing leaves the inventory panel open instead of returning to the sheet.
		Assert.True(castle.promptPlayPanel.inventoryPanel.gameObject.activeInHierarchy);
		Returning.Reload();
		// The Weapon key stays in the dictionary after removal and holds -1 for an empty slot, so
		// the indexer here does not throw.
		Assert.Equal(-1, Inventory.GetPartyMemberEquipment(slot).equipments[Weapon]);
		Assert.False(Inventory.GetEquipment(sword.id).isEquiped);
	}

	[Fact]
	public void SavedPresetIsUsedOnTheNextHire()
	{
		// The SaveEquipment party upgrade at level 1 is what enables the sheet's save button
		// asserted below.
		PartyScreen castle = Returning.ToCastle(saved => saved.partyUpgradeLevels[GameContants.PartyUpgrade.SaveEquipment.Value] = 1);
		// Given before the hire, so AutoEquip puts this sword on the knight and the preset saved
		// next records its id.
		SavedInventory.SavedEquipment chosen = Returning.Give(Sword, 2);
		int slot = Returning.Hire(Knight);
		Returning.Tap("PartyScreen.OpenPromptPlayPanel");
		Returning.Tap("PartyScreen.ShowPromptHeroPanel", slot.ToString());
		Assert.True(castle.promptPlayPanel.promptHeroPanel.saveEquipmentButton.interactable);
		Returning.Tap("PromptHeroPanel.SaveEqiupment");

		// Dismissed, and a better sword arrives; the next hire still takes the preset's.
		Saved.RemoveHeroFromPartySlot(slot);
		Inventory.ResetPartyMemberEquipment(slot);
		Returning.Give(Sword, 9);
		// Reloading before the second hire makes AutoEquip read the preset from disk; the final
		// asserts expect the rank 2 sword even though a better one now sits in the inventory.
		Returning.Reload();
		slot = Returning.Hire(Knight);

		Assert.Equal(chosen.id, GameDataManager.Instance.GetSavedEquipmentPreset().GetSaveEquipmentForHero(Knight).GetEquipmentID(Weapon));
		Assert.Equal(chosen.id, Inventory.GetPartyMemberEquipment(slot).equipments[Weapon]);
	}

	[Fact]
	public void BuyAnItemInTheShopAndRefuseWithoutGold()
	{
		// List index 3's price plus 10 spare gold: one purchase leaves exactly 10, too little to
		// buy the same item again.
		long price = GameContants.GetEquipmentPrice(3, Sword);
		PartyScreen castle = Returning.ToCastle(saved => saved.ModifyGold(price + 10));
		Returning.Tap("PartyScreen.ShowEquipmentShopPanel");
		// The category button calls the hidden list's Show.
		Returning.Tap("ShopPanel.Show", Sword);
		Returning.Tap("ShopPanel.ShowEquipmentPanel", "3");
		EquipmentShopDetailPanel detail = Panel<EquipmentShopDetailPanel>();
		Assert.True(detail.buyButton.interactable);
		// The tap must spend the price, leaving the 10 spare gold.
		Returning.Tap("ShopPanel.Buy");

		Assert.Equal(10, Saved.GetGold());
		Returning.Reload();
		// The purchase is the only inventory entry after Reload.
		SavedInventory.SavedEquipment bought = Assert.Single(Inventory.inventory);
		// Index 3 comes back as key sword_4 with equipmentRank 3: keys count from 1 while
		// equipmentRank counts from 0.
		Assert.Equal("sword_4", bought.equipmentKey);
		Assert.Equal(3, bought.equipmentRank);

		// Reopening the same item with 10 gold left must show the buy button disabled.
		Returning.Tap("ShopPanel.ShowEquipmentPanel", "3");
		Assert.False(detail.buyButton.interactable);
	}

	[Fact]
	public void CombinePanelOpensBesideTheShopAndCloses()
	{
		PartyScreen castle = Returning.ToCastle();
		Returning.Tap("PartyScreen.ShowEquipmentShopPanel");
		Returning.Tap("CombineEquipmentPanel.Show");
		CombineEquipmentPanel combine = Panel<CombineEquipmentPanel>();
		Assert.True(combine.gameObject.activeSelf);
		// Sharing the shop panel's parent means the combine panel opens beside the shop, not
		// inside it.
		Assert.Same(castle.equipmentShopPanel.transform.parent, combine.transform.parent);

		Returning.Tap("CombineEquipmentPanel.Hide");
		Assert.False(combine.gameObject.activeSelf);
	}

	[Fact]
	public void OpenMysteriousChestsWithGoldAndGemsAndALegendaryChest()
	{
		PartyScreen castle = Returning.ToCastle(saved =>
		{
			// Exactly the gold for one chest at rank 1 and the gems for one chest at rank 0 plus a
			// legendary chest, so after all three opens both balances are zero.
			saved.ModifyGold(GameContants.GetMysteriousChestGoldPrice(1, false));
			// Back from a chest the rank is tier 1 again.
			saved.ModifyGem(GameContants.GetMysteriousChestGemPrice(0, false) + GameContants.Values.LEGENDARY_CHEST_PRICE);
		});
		Returning.Tap("PartyScreen.ShowEquipmentShopPanel");
		Returning.Tap("EquipmentShopPanel.ShowShopPanel", Sword);
		// NextRank moves the chest from rank 0 to rank 1, matching the gold price given above.
		Returning.Tap("MysteriousChestPanel.NextRank");
		Assert.True(castle.equipmentShopPanel.chestPanel.mysteriousChestPanel.openButton.interactable);

		// Only rank 1 gold was given, so this first open, at rank 1, is the gold one and yields
		// sword_2; after OpenChestAgain the rank is 0 and the "false" open pays in gems and yields
		// sword_1.
		Returning.Tap("EquipmentShopPanel.OpenMysteriousChest", "true");
		Returning.Tap("EquipmentShopPanel.OpenChestAgain");
		Returning.Tap("EquipmentShopPanel.OpenMysteriousChest", "false");
		Returning.Tap("EquipmentShopPanel.OpenChestAgain");
		Returning.Tap("EquipmentShopPanel.OpenLegendaryChestPanel");
		Player.Run(1);

		Assert.Equal(0, Saved.GetGold());
		Assert.Equal(0, Saved.GetGem());
		Returning.Reload();
		// Three items in opening order: the rank 1 sword, the rank 0 sword, then the legendary.
		Assert.Equal(3, Inventory.inventory.Count);
		Assert.Equal("sword_2", Inventory.inventory[0].equipmentKey);
		Assert.Equal("sword_1", Inventory.inventory[1].equipmentKey);
		foreach (SavedInventory.SavedEquipment chest in Inventory.inventory.Take(2))
		{
			// Each chest item carries one to three enchanted bonuses and a generated name.
			Assert.InRange(chest.enchantedStatBonuses.Count, 1, 3);
			Assert.False(string.IsNullOrEmpty(chest.equipmentName));
		}
		SavedInventory.SavedEquipment legendary = Inventory.inventory[2];
		Assert.StartsWith("sword_legendary_", legendary.equipmentKey);
		Assert.NotEmpty(legendary.legendaryStatBonuses);
		// The chest detail panel still shows the last item opened, the legendary.
		Assert.Equal(legendary.equipmentName, castle.equipmentShopPanel.chestEquipmentDetailPanel.equipmentNameText.text);

		// Out of gold the open button is off; out of gems the gem shop opens and nothing is spent.
		Returning.Tap("EquipmentShopPanel.OpenChestAgain");
		Assert.False(castle.equipmentShopPanel.chestPanel.mysteriousChestPanel.openButton.interactable);
		Returning.Tap("EquipmentShopPanel.OpenMysteriousChest", "false");
		Returning.Tap("EquipmentShopPanel.OpenLegendaryChestPanel");
		// Still three items: with zero gems neither the gem chest nor the legendary chest added
		// anything.
		Assert.Equal(3, Inventory.inventory.Count);
		Assert.True(castle.gemShopPanel.gameObject.activeInHierarchy);
	}

	[Fact]
	public void RerollALegendaryItemForGems()
	{
		// Gems for exactly one legendary chest and one reroll.
		long gems = GameContants.Values.LEGENDARY_CHEST_PRICE + GameContants.Values.RANDOM_NEW_STATS_PRICE;
		PartyScreen castle = Returning.ToCastle(saved => saved.ModifyGem(gems));
		Returning.Tap("PartyScreen.ShowEquipmentShopPanel");
		Returning.Tap("EquipmentShopPanel.ShowShopPanel", Sword);
		Returning.Tap("EquipmentShopPanel.OpenLegendaryChestPanel");
		// Single throws unless the legendary is the only item; its id is kept to check the reroll
		// below.
		int firstId = Inventory.inventory.Single().id;

		Returning.Tap("EquipmentShopPanel.RandomNewBonus");
		Player.Run(1);

		Assert.Equal(0, Saved.GetGem());
		Returning.Reload();
		SavedInventory.SavedEquipment rerolled = Assert.Single(Inventory.inventory);
		// After the reroll one item remains with a new id, so the reroll replaces the entry rather
		// than editing it.
		Assert.NotEqual(firstId, rerolled.id);
		Assert.NotEmpty(rerolled.legendaryStatBonuses);
		Assert.True(castle.equipmentShopPanel.chestEquipmentDetailPanel.gameObject.activeInHierarchy);

		// Without the gems nothing is rerolled.
		Returning.Tap("EquipmentShopPanel.RandomNewBonus");
		// With zero gems the id is unchanged and no item is added.
		Assert.Equal(rerolled.id, Inventory.inventory.Single().id);
	}

	[Fact]
	public void SellAnItemButNotOneInUse()
	{
		PartyScreen castle = Returning.ToCastle();
		// Given before the hire so AutoEquip puts this sword on the knight; the rank 5 sword given
		// after stays spare.
		SavedInventory.SavedEquipment worn = Returning.Give(Sword, 1);
		Returning.Hire(Knight);
		SavedInventory.SavedEquipment spare = Returning.Give(Sword, 5);
		Returning.Tap("PartyScreen.ShowEquipmentShopPanel");
		Returning.Tap("EquipmentShopPanel.ShowInventoryPanel");
		// Entry 0 is the worn sword; its sell button can't be tapped, which Commands.Tap reports
		// with InvalidOperationException.
		Returning.Tap("ShopInventoryPanel.ShowEquipmentPanel", "0");
		Assert.Throws<InvalidOperationException>(() => Commands.Tap("EquipmentShopDetailPanel.sellButton"));

		Returning.Tap("ShopInventoryPanel.ShowEquipmentPanel", "1");
		Returning.Tap("EquipmentShopDetailPanel.sellButton");

		// Selling pays half the buy price of list index 5, integer division dropping any
		// remainder.
		Assert.Equal(GameContants.GetEquipmentPrice(5, Sword) / 2, Saved.GetGold());
		Returning.Reload();
		// Only the worn sword is left after Reload, and the shop's inventory list stays open.
		Assert.Equal(worn.id, Assert.Single(Inventory.inventory).id);
		Assert.True(castle.equipmentShopPanel.shopInventoryPanel.gameObject.activeInHierarchy);
	}

	[Fact]
	public void UpgradeAWeaponWithShards()
	{
		// Shards for exactly one upgrade to level 1, so the balance ends at zero and the button
		// turns off.
		PartyScreen castle = Returning.ToCastle(saved => saved.ModifyShard(GameContants.GetShardForUpgrade(1)));
		Returning.Give(Sword, 0);
		Returning.Tap("PartyScreen.ShowEquipmentShopPanel");
		Returning.Tap("EquipmentShopPanel.ShowInventoryPanel");
		Returning.Tap("ShopInventoryPanel.ShowEquipmentPanel", "0");
		EquipmentShopDetailPanel detail = Panel<EquipmentShopDetailPanel>();
		Assert.True(detail.upgradeButton.interactable);

		Returning.Tap("EquipmentShopDetailPanel.Upgrade");

		Assert.Equal(0, Saved.GetShard());
		// At upgrade level 1 the item's name gains a [+1] suffix.
		Assert.EndsWith("[+1]", detail.equipmentNameText.text);
		Assert.False(detail.upgradeButton.interactable);
		Returning.Reload();
		Assert.Equal(1, Inventory.inventory.Single().upgradeLevel);
	}

	[Fact]
	public void ViewTheArtifacts()
	{
		string boss = GameContants.Boss.Level100.Value;
		// The Level100 boss is defeated and its artifact at index 1 unlocked.
		PartyScreen castle = Returning.ToCastle(saved => { saved.DefeatBoss(boss); saved.UnlockArtifact(boss, 1); });
		Returning.Tap("PartyScreen.OpenArtifactPanel");

		Assert.True(castle.artifactPanel.gameObject.activeInHierarchy);
		// Every child of bossPanel carries a BossPanel, one per boss in GetBossList.
		BossPanel[] bosses = castle.artifactPanel.bossPanel.transform.Cast<Transform>().Select(t => t.GetComponent<BossPanel>()).ToArray();
		Assert.Equal(GameContants.GetBossList().Count, bosses.Length);
		// The defeated first boss shows its name; the second, undefeated, shows only question
		// marks and line breaks.
		Assert.DoesNotContain("?", bosses[0].bossNameText.text);
		Assert.Matches("^[?\n]+$", bosses[1].bossNameText.text);
		// Stat text 1 is green and stat text 0 gray, matching the single artifact unlocked at
		// index 1.
		Assert.Contains("#00FF00", bosses[0].statTexts[1].text);
		Assert.Contains("#808080", bosses[0].statTexts[0].text);
		Assert.Equal(10f, ArtifactStatsGenerator.GenerateStats().criticalDamage.Max);
	}

	[Fact]
	public void ChestBonusesFollowTheBonusRules()
	{
		// Fresh loads the database and generators without opening the castle.
		Launch.Fresh();
		List<string> keys = GameContants.GetEquipmentBonuses();
		// Fifty draws with different ids run the random generator through many outcomes.
		for (int i = 0; i < 50; i++)
		{
			var enchanted = EquipmentBonusGenerator.GenerateEnchantedBonus(new SavedInventory.SavedEquipment(i, 3, "sword_4", Weapon, Sword));
			Assert.InRange(enchanted.enchantedStatBonuses.Count, 1, 3);
			Assert.Empty(enchanted.legendaryStatBonuses);
			// The distinct key count equals the bonus count, so no key repeats within one item.
			Assert.Equal(enchanted.enchantedStatBonuses.Count, enchanted.enchantedStatBonuses.Select(b => b.key).Distinct().Count());
			// Each bonus key comes from GetEquipmentBonuses and its value is a number string that
			// parses to at least 1.
			Assert.All(enchanted.enchantedStatBonuses, b => { Assert.Contains(b.key, keys); Assert.True(long.Parse(b.value) >= 1); });

			var legendary = EquipmentBonusGenerator.GenerateLegendaryBonus(new SavedInventory.SavedEquipment(i, 0, "sword_legendary_1", Weapon, Sword));
			Assert.InRange(legendary.legendaryStatBonuses.Count, 1, 3);
			// A legendary draw carries both kinds of bonus, one to three of each.
			Assert.InRange(legendary.enchantedStatBonuses.Count, 1, 3);
		}
		// A ring chest draws any ring at the universe's rank, enchanted and named too.
		SavedInventory.SavedEquipment ring = Inventory.InsertRingToInventoryFromMysteriousChest(Returning.Database.GetWeaponByType(Ring).GetAllNormalEquipment(), 1);
		// The ring drawn at universe rank 1 reports GetEquipmentRank 1.
		Assert.Equal(1, Returning.Database.GetEquipment(ring).GetEquipmentRank());
		Assert.InRange(ring.enchantedStatBonuses.Count, 1, 3);
		Assert.False(string.IsNullOrEmpty(ring.equipmentName));
		// A bonus adds to what the item gives; an AttackDamage bonus raises both ends of the attack.
		var item = new SavedInventory.SavedEquipment(0, 3, "sword_4", Weapon, Sword);
		item.enchantedStatBonuses.Add(new SavedInventory.SavedStatBonus(GameContants.EquipmentBonus.AttackDamage.Value, "7"));
		Equipment equipment = Returning.Database.GetEquipment(item);
		Assert.True(equipment.IsEnchanted());
		// The "7" AttackDamage bonus adds 7 to the minimum attack's max; the last argument
		// compares to three decimal places.
		Assert.Equal(equipment.GetNormalStats().minAttack.Max + 7, equipment.GetAllStats().minAttack.Max, 3);
	}

	[Fact]
	public void PricesAndUpgradeBonusFollowTheRules()
	{
		Launch.Fresh();
		EquipmentDatabase database = Returning.Database;
		Equipment sword = database.GetWeaponByType(Sword).GetAllNormalEquipment()[4];
		Equipment ring = database.GetWeaponByType(Ring).GetAllNormalEquipment()[0];
		Equipment legendary = database.GetEquipment(new SavedInventory.SavedEquipment(0, 0, "sword_legendary_1", Weapon, Sword)
			{ legendaryStatBonuses = { new SavedInventory.SavedStatBonus(GameContants.EquipmentBonus.Evasion.Value, "2") } });

		Assert.Equal(GameContants.GetEquipmentPrice(4, Sword), sword.GetPrice());
		// Selling is half of the buy price.
		Assert.Equal(sword.GetPrice() / 2, sword.GetSellPrice());
		Assert.Equal(GameContants.GetEquipmentPrice(ring.equipmentRank, Ring), ring.GetPrice());
		Assert.Equal(GameContants.GetLegendaryEquipmentPrice(0), legendary.GetPrice());
		Assert.True(legendary.IsLegendary());
		Assert.True(ring.IsRing());
		// List index 4 reports rank 5, one above its position.
		Assert.Equal(5, sword.GetEquipmentRank());
		// Exactly twenty normal swords; the legendary list only has to hold nine or more.
		Assert.Equal(20, database.GetWeaponByType(Sword).GetAllNormalEquipment().Count);
		Assert.True(database.GetWeaponByType(Sword).GetAllLegendaryEquipment().Count >= 9);

		// Each upgrade level adds BONUS_ATTACK_DAMAGE_PER_UPGRADE percent of the base attack.
		var upgraded = new SavedInventory.SavedEquipment(0, 4, "sword_5", Weapon, Sword) { upgradeLevel = 2 };
		Equipment plus2 = database.GetEquipment(upgraded);
		float baseAttack = plus2.GetNormalStats().maxAttack.Max;
		// The expected value is only the bonus part: baseAttack times level times
		// BONUS_ATTACK_DAMAGE_PER_UPGRADE over 100; a base of 100 at level 2 and a per-upgrade
		// value of 5 would give 10.
		Assert.Equal(baseAttack * 2 * GameContants.Values.BONUS_ATTACK_DAMAGE_PER_UPGRADE / 100f, plus2.GetNormalStatsWithUpgradeBonus().maxAttack.Max, 3);
		Assert.Equal(2, plus2.GetEquipmentUpgradeLevel());
	}

	// A party member's list opens on its own first page and count; a shop item has no upgrade.
	[Fact]
	public void InventoryListOpensOnTheFirstPageOfItsOwnCount()
	{
		PartyScreen castle = Returning.ToCastle();
		int slot = Returning.Hire(Knight);
		// Sixteen swords fill the weapon list to two pages, as the 2/2 text after NextPage shows.
		for (int i = 0; i < 16; i++)
		{
			Returning.Give(Sword, 0);
		}
		InventoryPanel inventory = castle.promptPlayPanel.inventoryPanel;
		Returning.Tap("PartyScreen.OpenPromptPlayPanel");
		Returning.Tap("PartyScreen.ShowPromptHeroPanel", slot.ToString());
		Returning.Tap("PromptPlayPanel.ShowInventoryPanel", Weapon);
		Returning.Tap("InventoryPanel.NextPage");
		Assert.Equal("2/2", inventory.pageText.text);
		Returning.Tap("PromptPlayPanel.CloseInventoryPanel");
		Returning.Tap("PromptPlayPanel.ShowInventoryPanel", GameContants.EquipmentType.RingFirst.Value);

		// The ring list opens on its own page 1 of 1 with next disabled, not on the weapon list's
		// page 2.
		Assert.Equal("1/1", inventory.pageText.text);
		Assert.False(inventory.nextButton.interactable);
	}

	[Fact]
	public void AShopItemHasNoUpgradeButton()
	{
		// The shards for an upgrade are given, so the missing button can't be put down to a
		// shortage.
		PartyScreen castle = Returning.ToCastle(saved => saved.ModifyShard(GameContants.GetShardForUpgrade(1)));
		Returning.Tap("PartyScreen.ShowEquipmentShopPanel");
		Returning.Tap("ShopPanel.Show", Sword);
		Returning.Tap("ShopPanel.ShowEquipmentPanel", "3");

		// Hidden, not just disabled, and Commands.Tap throws InvalidOperationException on the
		// hidden button.
		Assert.False(Panel<EquipmentShopDetailPanel>().upgradeButton.gameObject.activeSelf);
		Assert.Throws<InvalidOperationException>(() => Commands.Tap("EquipmentShopDetailPanel.upgradeButton"));
	}

	[Fact]
	public void EachRankBandSetsItsOwnAttackCurve()
	{
		Launch.Fresh();
		List<Equipment> swords = Returning.Database.GetWeaponByType(Sword).GetAllNormalEquipment();

		// Universe 1; the generator raises a normal item's rank by one: 2 is below 5, 5 is in 5-6, 16 is past 15.
		Assert.Equal(16.4 * Math.Pow(2, 1.45), swords[1].GetNormalStats().minAttack.Max, 0.01);
		Assert.Equal(16.4 * Math.Pow(5, 1.50), swords[4].GetNormalStats().minAttack.Max, 0.01);
		// Rank 16 gives 16^1.6 ≈ 84.4 and 16.4 × 84.4 ≈ 1385, a value large enough that the check
		// allows 0.5.
		Assert.Equal(16.4 * Math.Pow(16, 1.60), swords[15].GetNormalStats().minAttack.Max, 0.5);
	}

	[Fact]
	public void TheShopRerollListsTheItemOnce()
	{
		// Gems for exactly one legendary chest and none left for the reroll.
		Returning.ToCastle(saved => saved.ModifyGem(GameContants.Values.LEGENDARY_CHEST_PRICE));
		Returning.Tap("PartyScreen.ShowEquipmentShopPanel");
		Returning.Tap("EquipmentShopPanel.ShowShopPanel", Sword);
		Returning.Tap("EquipmentShopPanel.OpenLegendaryChestPanel");

		// This taps ShopPanel's RandomNewBonus, not EquipmentShopPanel's; after Reload the
		// inventory must still hold one item.
		Returning.Tap("ShopPanel.RandomNewBonus");

		Returning.Reload();
		Assert.Single(Inventory.inventory);
	}
}
