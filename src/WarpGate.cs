/*
 * The castle's portal to the dungeon. A tap opens the floor choice (PartyScreen.OpenPromptPlayPanel);
 * the portal glows only while the party has someone to send.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WarpGate : MonoBehaviour
{
	public GameObject portalEffect;

	public void RefreshWarp()
	{
		bool hasHero = false;
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		for (int i = 0; i != 4; i++)
		{
			if (!savedGame.GetHeroClassFromPartyIndex(i).Equals(GameContants.HeroClass.None.Value))
			{
				hasHero = true;
			}
		}
		portalEffect.SetActive(hasHero);
	}

	private void OnMouseOver()
	{
		// As the merchant: UI elements over the portal take the tap.
		if (!EventSystem.current.IsPointerOverGameObject() && Input.GetMouseButtonDown(0))
		{
			Debug.Log("touch: " + gameObject.name);
			GameManager.Instance.GetCurrentScreen<PartyScreen>().OpenPromptPlayPanel();
		}
	}
}
