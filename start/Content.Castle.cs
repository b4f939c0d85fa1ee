// The castle's content: tutorial steps and what the castle screen holds.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The steps that wait for the player's action, by tutorial and step: those whose callbacks in
	/// PartyScreen point the hand at what to tap, and whose tap handler advances the conversation.
	/// </summary>
	static readonly Dictionary<(string, int), string> TutorialTags = new Dictionary<(string, int), string>
	{
		{ ("MERCHANT_MEETS_KNIGHT", 20), GameContants.TutorialEvent.TapKnight.Value },
		{ ("MERCHANT_MEETS_KNIGHT", 24), GameContants.TutorialEvent.TapHire.Value },
		{ ("MERCHANT_MEETS_KNIGHT", 26), GameContants.TutorialEvent.TapPortal.Value },
		{ ("UPGRADE_HERO", 7), GameContants.TutorialEvent.TapMerchant.Value },
		{ ("UPGRADE_HERO", 8), GameContants.TutorialEvent.TapUpgradeHero.Value },
		// The skill tree step: the hero panel's callback enables Next.
		{ ("UPGRADE_HERO", 12), GameContants.TutorialEvent.TapLevelUp.Value },
	};

	/// <summary>The castle's merchant and portal on cells of its top row, the tutorial hand, and the castle panels' slots and rows.</summary>
	static partial void BuildCastleContent(GameManager manager)
	{
		CastleBuilder castle = manager.castle;
		castle.merchant.transform.position = castle.transform.position + new Vector3(-2f, 2f, 0f);
		castle.warpGate.transform.position = castle.transform.position + new Vector3(2f, 2f, 0f);

		PartyScreen screen = manager.partyScreenPrefab;
		// The tutorial pointer blinks by fading its own image.
		screen.hand.gameObject.AddComponent<Image>();
		// As a scene holds them: the overlay, the pointer and the castle panels start hidden.
		foreach (Component part in new Component[] { screen.blackBackground, screen.hand, screen.hirePanel, screen.hireAllPanel, screen.reloadDialog, screen.promptPlayPanel })
		{
			part.gameObject.SetActive(false);
		}
		PromptPlayPanel prompt = screen.promptPlayPanel;
		prompt.partySlotButtons = CastleSlots<Button>("PartySlot", prompt.panel.transform, 4);
		prompt.heroImageAnimations = prompt.partySlotButtons.Select(slot => CastleSlot<ImageAnimation>("HeroAnimation", slot.transform)).ToList();

		HireAllPanel hireAll = screen.hireAllPanel;
		Transform hireAllRoot = hireAll.transform;
		List<GameObject> rows = Enumerable.Range(0, 2).Select(i => Child("HeroRow" + i, hireAllRoot)).ToList();
		List<ImageAnimation> animations = Enumerable.Range(0, 4).Select(i => CastleSlot<ImageAnimation>("HeroAnimation" + i, rows[i / 2].transform)).ToList();
		SetSerialized(hireAll, "heroRows", rows);
		SetSerialized(hireAll, "heroAnimations", animations);
		Player.Fill(hireAllRoot.gameObject);
		Player.Fill(prompt.gameObject);
	}

	static List<T> CastleSlots<T>(string name, Transform parent, int count) where T : Component
	{
		return Enumerable.Range(0, count).Select(i => CastleSlot<T>(name + i, parent)).ToList();
	}

	/// <summary>A UI child with an Image, as slots and animations are drawn, carrying T.</summary>
	static T CastleSlot<T>(string name, Transform parent) where T : Component
	{
		GameObject go = Child(name, parent);
		go.AddComponent<Image>();
		return go.AddComponent<T>();
	}
}
