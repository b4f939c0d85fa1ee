/*
 * Fills a legendary chest offer with its localized price and equipment type, then activates it.
 * Hide slides it down to -780 and deactivates it after the tween.
 */
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class LegendaryChestPanel : MonoBehaviour
{
    public RectTransform panel;
    public Text descriptionText;
    public Button openButton;
    public Text openText;

    private string equipmentKey;

    public void Show(string equipmentType)
    {
        equipmentKey = equipmentType;

        // The placeholder tokens are replaced by literal string substitution, so they must match
        // the translated text exactly.
        LocalizedString shopLegendaryButtonText = "equipment_shop_menu_open_legendary";
        openText.text = shopLegendaryButtonText.ToString().Replace("{LEGENDARY_PRICE}", GameContants.Values.LEGENDARY_CHEST_PRICE.ToString());

        LocalizedString shopLegendaryChestDescription = "equipment_shop_menu_legendary_chest_description";
        descriptionText.text = shopLegendaryChestDescription.ToString().Replace("{EQUIPMENT}", GameContants.GetLocalizedEquipmentType(equipmentType));

        gameObject.SetActive(true);
    }

    public void Hide()
    {
        panel.DOAnchorPosY(-780, GameContants.Values.PANEL_MOVE_DOWN_TIME, true)
        .OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
