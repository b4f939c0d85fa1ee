/*
 * Coordinates the party screen and its sub-panels: four party slot buttons, the hero detail panel,
 * inventory, equipment detail, skill list and skill detail. It remembers the chosen party slot and
 * swaps panels in pairs, showing one and hiding the other. It is also the listener for both the
 * hero panel's skill button and the skill list's clicks. Init must run first to wire those
 * callbacks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PromptPlayPanel : MonoBehaviour, PromptHeroPanel.PromptHeroPanelListener, PromptHeroSkillPanel.HeroSkillPanelListener {

    public RectTransform panel;
    public Button closeButton;
    public DungeonFloorPanel dungeonFloorPanel;
    public PromptHeroPanel promptHeroPanel;
    public InventoryPanel inventoryPanel;
    public EquipmentDetailPanel equipmentDetailPanel;
    public PromptHeroSkillUpgradePanel heroSkillUpgradePanel;
    public PromptHeroSkillPanel heroSkillPanel;
    public List<Button> partySlotButtons;
    public List<ImageAnimation> heroImageAnimations;

    /// <summary>
    /// Slot picked in ShowPromptHeroPanel; the inventory panels and RemoveHero act on it.
    /// </summary>
    private int selectedPartySlotIndex;


    public void SetEnableCloseButton(bool enable) {
        closeButton.gameObject.SetActive(enable);
    }

    public void Init() {
        inventoryPanel.SetOnShowedEquipmentPanelListener(() => {
            inventoryPanel.Hide(true);
        });

        inventoryPanel.Init();

        // Equipping returns to the hero panel, whose no-argument Show recomputes stats with the
        // new item. Removing an item goes back to the inventory for the same slot.
        equipmentDetailPanel.SetOnEquipedListener(() => {
            promptHeroPanel.Show();
            inventoryPanel.Hide(false);
        });

        equipmentDetailPanel.SetOnRemovedListener(() => {
            inventoryPanel.Show(promptHeroPanel.GetSelectedPartySlotIndex());
        });

        promptHeroPanel.SetPromptHeroPanelListener(this);
        heroSkillPanel.SetHeroSkillPanelListener(this);
    }

    public void Show() {
        SoundManager.Instance.PlayOpenWindowSound();

        bool isPartyEmpty = true;

        var partySlots = GameDataManager.Instance.GetNewSavedGame().GetPartySlots();

        // Each of the four slots holds a pair keyed by hero class, and a None key means empty, so
        // that slot's button is disabled and its image hidden. isPartyEmpty stays true only if all
        // four slots are empty.
        for (int i = 0; i != 4; ++i) {
            var heroPair = partySlots[i];

            if (!heroPair.Key.Equals(GameContants.HeroClass.None.Value)) {
                Hero hero = GameDataManager.Instance.GetHeroPrefab(heroPair.Key);
                heroImageAnimations[i].sprites = GameManager.Instance.GetHeroSprite(hero.heroClass);
                partySlotButtons[i].interactable = true;
                heroImageAnimations[i].gameObject.SetActive(true);
                isPartyEmpty = false;
            } else {
                partySlotButtons[i].interactable = false;
                heroImageAnimations[i].gameObject.SetActive(false);
            }
        }

        dungeonFloorPanel.SetIsPartyEmpty(isPartyEmpty);

        gameObject.SetActive(true);
        dungeonFloorPanel.UpdateFloor();
        panel.DOAnchorPosY(0, GameContants.Values.PANEL_MOVE_UP_TIME, true).OnComplete(() => {
        });
    }

    /// <summary>
    /// active decides whether the object stays enabled after sliding to y -2000; Hide(true) keeps
    /// it active off screen.
    /// </summary>
    public void Hide(bool active) {
        panel.DOAnchorPosY(-2000, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(() => {
            gameObject.SetActive(active);
        });
    }

    /// <summary>
    /// Does nothing for an empty slot. The fire button's interactable state follows
    /// HasMoreThanOneHeroInParty.
    /// </summary>
    public void ShowPromptHeroPanel(int index) {
        selectedPartySlotIndex = index;
        string heroClass = GameDataManager.Instance.GetNewSavedGame().GetHeroClassFromPartyIndex(index);
        
        if (!heroClass.Equals(GameContants.HeroClass.None.Value)) {
            bool hasMoreThanOneHero = GameDataManager.Instance.GetNewSavedGame().HasMoreThanOneHeroInParty();
            promptHeroPanel.SetEnableFireButton(hasMoreThanOneHero);
            promptHeroPanel.Show(index, heroClass);
        }
    }

    private bool DoesPartyHaveMoreThanOneMember(List<string> party) {
        int numberOfMember = 0;

        foreach (string id in party) {
            if (!id.Equals(GameContants.HeroClass.None.Value)) {
                ++numberOfMember;
            }
        }

        return numberOfMember >= 2;
    }

    #region Sub-Panel

    #region Equip Item

    public void ShowInventoryPanel(string equipmentType) {
        inventoryPanel.Show(selectedPartySlotIndex, equipmentType);
        promptHeroPanel.Hide();
    }

    public void CloseInventoryPanel() {
        inventoryPanel.Hide(false);
        promptHeroPanel.Show();
    }

    public void ShowEquipmentDetailPanel() {
        inventoryPanel.Hide(true);
    }

    public void CloseEquipmentDetailPanel() {
        inventoryPanel.Show(selectedPartySlotIndex);
        equipmentDetailPanel.Hide();
    }

    #endregion Equip Item


    #region Fire Me

    /// <summary>
    /// Clears the slot in the save, resets its equipment and refreshes the warp gate, all before
    /// calling Show. Show then rebuilds the slot list from the updated party, so the removed slot
    /// comes back disabled.
    /// </summary>
    public void RemoveHero() {
        GameDataManager.Instance.GetNewSavedGame().RemoveHeroFromPartySlot(selectedPartySlotIndex);
        GameDataManager.Instance.GetSavedInventory().ResetPartyMemberEquipment(selectedPartySlotIndex);
        GameManager.Instance.GetCastle().GetWarpGate().RefreshWarp();
        promptHeroPanel.Hide();
        Show();
    }

    #endregion Fire Me

    #region PromptHeroPanel.PromptHeroPanelListener

    /// <summary>
    /// Opens the skill list with showUpgrade false and hides the hero panel.
    /// </summary>
    void PromptHeroPanel.PromptHeroPanelListener.OnClickSkillButton(string heroClass) {
        heroSkillPanel.Show(heroClass, false);
        promptHeroPanel.Hide();
    }

    #endregion PromptHeroPanel.PromptHeroPanelListener
    #region HeroSkillPanel

    public void CloseHeroSkillPanel() {
        promptHeroPanel.Show();
        heroSkillPanel.Hide();
    }

    #endregion HeroSkillPanel
    #region HeroSkillPanel.HeroSkillPanelListener

    /// <summary>
    /// The detail panel receives the hero panel's current equipment totals so skill values include
    /// gear.
    /// </summary>
    void PromptHeroSkillPanel.HeroSkillPanelListener.OnClickSkill(string heroClass, int skillIndex) {
        heroSkillUpgradePanel.Show(heroClass, skillIndex, promptHeroPanel.GetEquipmentStats());
        heroSkillPanel.Hide();
    }

    #endregion PromptHeroSkillPanel.HeroSkillPanelListener

    /// <summary>
    /// The skill list's no-argument Show reuses the class it was last opened with.
    /// </summary>
    public void CloseHeroSkillDetailPanel() {
        heroSkillUpgradePanel.Close();
        heroSkillPanel.Show();
    }

    #endregion SubPanel
}
