// Content of the screens that the code indexes into: slots, rows and lists a scene would hold.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Steps of each tutorial conversation (GameContants' tutorial order) and the I2 term they use.</summary>
	static readonly (string, int)[] Tutorials = {
		("MERCHANT_MEETS_KNIGHT", 28), ("FIRST_FIGHT", 3), ("UPGRADE_HERO", 14),
		("COLLECT_MIN_GOLD_FOR_UNLOCK_PARTY_UPGRADE", 2), ("INTRODUCE_PARTY_UPGRADE", 2), ("UNLOCK_HERO", 2)
	};


	/// <summary>
	/// A panel that shows and hides itself starts hidden, as the scene holds it; Show activates it.
	/// </summary>
	static void HidePanels(Transform parent)
	{
		foreach (Transform child in parent)
		{
			foreach (MonoBehaviour part in child.GetComponents<MonoBehaviour>())
			{
				System.Type type = part.GetType();
				if (type.GetMethods().Any(m => m.Name == "Hide") && type.GetMethods().Any(m => m.Name.StartsWith("Show")))
				{
					child.gameObject.SetActive(false);
				}
			}
			HidePanels(child);
		}
	}

	static void BuildScreenContent(GameManager manager)
	{
		Transform heroList = manager.partyScreenPrefab.heroDetailPanel.heroList.transform;
		foreach (string heroClass in GameContants.GetAllHeroClass())
		{
			Child(TypeName(heroClass), heroList).AddComponent<SelectHeroPanel>();
		}
		Player.Fill(heroList.gameObject);
		foreach (Transform card in heroList)
		{
			SelectHeroPanel panel = card.GetComponent<SelectHeroPanel>();
			panel.firstSkillIcon.gameObject.AddComponent<_2dxFX_Color>();
			// The gold price is the label of the unlock button, hidden with it.
			panel.unlockGoldPriceText.transform.SetParent(panel.unlockGoldButton.transform);
		}
		HidePanels(manager.transform);
		BuildCastleContent(manager);
		BuildGameplayContent(manager);
		BuildEquipmentContent(manager);
		BuildPanelContent(manager);
	}
}
