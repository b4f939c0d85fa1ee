/*
 * Shows one piece of equipment in a slide-in detail panel, either as a shop item to buy or as an
 * inventory entry to sell or upgrade. ShowWithBuyButton takes the equipment directly.
 * ShowWithSellButton looks the entry up by inventory index and fills the sell and upgrade buttons.
 * Both paths then run UpdateData, which fills the name, icon, tier and bonus stats. UpdateData
 * only flags a resize, and the next Update sums the listed child heights to set the panel height.
 * SetCloseButtonCallback must be called so the sell button both sells and closes, and Hide clears
 * the held equipment before sliding away.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EquipmentShopDetailPanel : MonoBehaviour {

	#region CONTROLLER FIELD
	public RectTransform panel;
	public Image icon;
	public Button closeButton;
	public Text equipmentNameText;
	public Text tierText;
	public Text normalStatText;
	public Text enchantedStatText;
	public Text legendaryStatText;

	public Button buyButton;
	public Text buyText;
	
	public Button sellButton;
	public Image goldIcon;
	public Text sellText;

	public Button upgradeButton;
	public Text upgradeText;
	#endregion

	//Used to calculate height change
	public List<RectTransform> childs;

	/// <summary>
	/// Set by UpdateData and cleared by the next Update, so the resize happens once on the
	/// following frame rather than inside the call that changed the text.
	/// </summary>
	protected bool updateHeight = false;

	protected string equipmentKey;
    protected string equipmentType;
	protected Equipment equipment;
	private int inventoryIndex;
	private SavedInventory.SavedEquipment savedEquipment;

	private UnityAction closeButtonCallback = null;

	/// <summary>
	/// Clearing first means repeated calls replace handlers instead of stacking them; Sell is added
	/// before the callback, so the inventory and gold change before the close callback runs.
	/// </summary>
	public void SetCloseButtonCallback(UnityAction callback) {
		closeButton.onClick.RemoveAllListeners();
		closeButton.onClick.AddListener(callback);

		sellButton.onClick.RemoveAllListeners();
		sellButton.onClick.AddListener(Sell);
		sellButton.onClick.AddListener(callback);
	}

	void Update () {
		if (updateHeight) {
			panel.sizeDelta = new Vector2(panel.sizeDelta.x, GetTotalHeight());
			updateHeight = false;
		}
    }

    /// <summary>
    /// Sums the child heights and adds 100 of padding; children of 200 and 150 give 450, and an
    /// empty list gives 100.
    /// </summary>
    float GetTotalHeight() {
    	float childsHeight = 0;
		foreach (RectTransform r in childs) {
			childsHeight += r.sizeDelta.y;
		}

		return childsHeight + 100f;
	}

	/// <summary>
	/// Needs equipment already set. On the buy path savedEquipment is null, so the enchanted and
	/// legendary rows stay hidden.
	/// </summary>
	protected void UpdateData() {
		UpdateEquipmentNameAndUpgrade();

		icon.sprite = equipment.equipmentSprite;

		// Tier
		LocalizedString tierString = "equipment_shop_menu_tier";
		tierText.text = tierString.ToString().Replace("{TIER_LEVEL}", equipment.GetEquipmentRank().ToString());

		// Enchanted Stat
		enchantedStatText.gameObject.SetActive(false);

		// Legendary Stat
		legendaryStatText.gameObject.SetActive(false);

		// Each bonus row is shown only when its stat string is non-empty.
		if (savedEquipment != null) {
			string enchantedStatString = GameContants.GetStatString(savedEquipment.enchantedStatBonuses);
			enchantedStatText.gameObject.SetActive(enchantedStatString.Length > 0);
			enchantedStatText.text = enchantedStatString;

			string legendaryStatString = GameContants.GetStatString(savedEquipment.legendaryStatBonuses);
			legendaryStatText.gameObject.SetActive(legendaryStatString.Length > 0);
			legendaryStatText.text = legendaryStatString;
		}

		Debug.Log("is ring: " + equipment.IsRing());
		// Rings never get an upgrade button.
		upgradeButton.gameObject.SetActive(savedEquipment != null && !equipment.IsRing());

		updateHeight = true;
	}

	private void UpdateEquipmentNameAndUpgrade() {
		int equipmentUpgradeLevel = equipment.GetEquipmentUpgradeLevel();
		Debug.Log("equipmentUpgradeLevel: " + equipmentUpgradeLevel);
		// Name
		string equipmentNameString = equipment.equipmentName;
		// An upgrade level of 3 turns "Name" into "Name [+3]".
		if (equipmentUpgradeLevel > 0) {
			equipmentNameString += string.Format(" [+{0}]", equipmentUpgradeLevel);
		}
		equipmentNameText.text = equipmentNameString;

		// Shop items and entries without legendary bonuses get blue; any legendary bonus turns the
		// name magenta.
		if(savedEquipment == null || savedEquipment.legendaryStatBonuses.Count == 0) {
			equipmentNameText.color = new Color32(0, 128, 255, 255);
		}
		else if (savedEquipment.legendaryStatBonuses.Count > 0){
			equipmentNameText.color = new Color32(255, 0, 255, 255);
		}

		// At level 0 only the base stats are shown; above 0 the text is built from both the base
		// and the upgraded stats.
		if(equipmentUpgradeLevel == 0) {
			normalStatText.text = GameContants.GetStatString(equipment.GetNormalStats());
		} else if (equipmentUpgradeLevel > 0) {
			normalStatText.text = GameContants.GetAttackDamageStatString(equipment.GetNormalStats(), equipment.GetNormalStatsWithUpgradeBonus());
		}
	}

	/// <summary>
	/// Requires savedEquipment, so it is only used on the inventory path; an equipped item cannot
	/// be sold, so its button is disabled, the gold icon hidden and the price replaced by an in-use
	/// message.
	/// </summary>
	private void UpdateSellButton() {
		sellButton.interactable = !savedEquipment.isEquiped;
		
		// Swaps the visible button row by toggling the parents, the mirror of ShowWithBuyButton.
		sellButton.gameObject.transform.parent.gameObject.SetActive(true);
		buyButton.gameObject.transform.parent.gameObject.SetActive(false);

		goldIcon.gameObject.SetActive(!savedEquipment.isEquiped);

		if (!savedEquipment.isEquiped) {
			LocalizedString sellString = "equipment_shop_menu_sell";
			sellText.text = sellString.ToString().Replace("{SELL_PRICE}", GameContants.NumberToString(equipment.GetSellPrice()));
		} else {
			LocalizedString isEquipedString = "equipment_shop_menu_equipment_being_used";
			sellText.text = isEquipedString.ToString();
		}
	}

	/// <summary>
	/// The price is for the next level: at +2 it asks GetShardForUpgrade(3), and the button is
	/// enabled only when the shard balance covers it.
	/// </summary>
	private void UpdateUpgradeButton() {
		long shardCost = GameContants.GetShardForUpgrade(equipment.GetEquipmentUpgradeLevel() + 1);
		LocalizedString upgradeString = "equipment_shop_menu_upgrade";
		upgradeText.text = upgradeString.ToString().Replace("{UPGRADE_PRICE}", GameContants.NumberToString(shardCost));

		long shard = GameDataManager.Instance.GetNewSavedGame().GetShard();
		upgradeButton.interactable = shard >= shardCost;
	}

	public virtual void ShowWithBuyButton(Equipment equipment) {
		this.equipment = equipment;

		// Button
		sellButton.gameObject.transform.parent.gameObject.SetActive(false);
		buyButton.gameObject.transform.parent.gameObject.SetActive(true);

		buyText.text = string.Format("Buy - {0}", GameContants.NumberToString(equipment.GetPrice()));
		// Enabled only when current gold covers the price.
		buyButton.interactable = GameDataManager.Instance.GetNewSavedGame().GetGold() >= equipment.GetPrice();

		UpdateData();

		gameObject.SetActive(true);
		panel.DOAnchorPosY(-70f, GameContants.Values.PANEL_MOVE_UP_TIME, true).OnComplete(delegate {
			
		});
	}

	/// <summary>
	/// UpdateEquipment must run first, because the three calls after it read savedEquipment and
	/// equipment.
	/// </summary>
	public virtual void ShowWithSellButton(int inventoryIndex) {
		this.inventoryIndex = inventoryIndex;

		UpdateEquipment();
		UpdateSellButton();
		UpdateUpgradeButton();
		UpdateData();

		gameObject.SetActive(true);
		panel.DOAnchorPosY(-70f, GameContants.Values.PANEL_MOVE_UP_TIME, true).OnComplete(delegate {

		});
	}

	public virtual void Hide() {
		// Cleared so a later buy-path show does not pick up the old entry's bonuses.
		savedEquipment = null;
		equipment = null;

		panel.DOAnchorPosY(-2000f, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(delegate {
			gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// Reads the live inventory each time, so after an upgrade the refreshed entry and its level
	/// are picked up. inventoryIndex must be within the list.
	/// </summary>
	private void UpdateEquipment() {
		SavedInventory savedInventory = GameDataManager.Instance.GetSavedInventory();
		List<SavedInventory.SavedEquipment> inventory = savedInventory.inventory;
		savedEquipment = inventory[inventoryIndex];

		EquipmentDatabase equipmentDatabase = GameDataManager.Instance.equipmentDatabase;
		equipment = equipmentDatabase.GetEquipment(savedEquipment);
	}

	/// <summary>
	/// The sell price is read from the held equipment, which is still set after the entry leaves
	/// the inventory.
	/// </summary>
	private void Sell() {
		GameDataManager.Instance.GetSavedInventory().RemoveEquipment(savedEquipment);

		int sellPrice = equipment.GetSellPrice();
		GameDataManager.Instance.GetNewSavedGame().ModifyGold(sellPrice);

		GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshGold();
	}

	/// <summary>
	/// The cost is computed before upgrading so it matches the level being bought. The entry is
	/// then reloaded so the name, stats and next cost reflect the new level.
	/// </summary>
	public void Upgrade() {
		long shardCost = GameContants.GetShardForUpgrade(equipment.GetEquipmentUpgradeLevel() + 1);
		GameDataManager.Instance.GetNewSavedGame().ModifyShard(-shardCost);

		GameDataManager.Instance.GetSavedInventory().UpgradeEquipment(savedEquipment);
		UpdateEquipment();
		UpdateEquipmentNameAndUpgrade();
		UpdateUpgradeButton();
		GameManager.Instance.GetCurrentScreen<PartyScreen>().RefreshNumber();
	}

}
