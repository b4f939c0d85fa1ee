/*
 * The rune shop tab: one item per rune type in RUNE_TYPE order (NONE has none). Item i is child i
 * of itemPanel and shows the rune's icon and name from RunePrefabManager in its Icon and NameText
 * children, and the rune price in its PriceText child.
 */
using UnityEngine;
using UnityEngine.UI;

public class RuneShopPanel : MonoBehaviour
{
	public RectTransform itemPanel;

	public void UpdateAllRuneShopItems()
	{
		string price = GameContants.NumberToString(GameContants.Values.RUNE_PRICE);
		int runeTypeCount = (int)GameContants.RUNE_TYPE.NONE;
		for (int i = 0; i < runeTypeCount && i < itemPanel.childCount; i++)
		{
			Transform item = itemPanel.GetChild(i);
			RunePrefab runePrefab = RunePrefabManager.Instance.GetRunePrefab((GameContants.RUNE_TYPE)i);
			item.Find("Icon").GetComponent<Image>().sprite = runePrefab.icon;
			item.Find("NameText").GetComponent<Text>().text = runePrefab.fullName;
			item.Find("PriceText").GetComponent<Text>().text = price;
		}
	}
}
