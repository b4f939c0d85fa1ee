/*
 * Builds the hero selection list. The top panel's back action returns to the main menu with the
 * dungeon and raid buttons hidden, and one instance of every panel prefab is added to the scroll
 * view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeroSelectionScreen : GameScreen {

	public RectTransform scrollviewParent;
	public List<HeroSelectionPanel> heroSelectionPanelsPrefabs;
	private List<HeroSelectionPanel> heroSelectionPanels = new List<HeroSelectionPanel> ();

	void Start () {
		base.Start ();
		Button.ButtonClickedEvent buttonClickedEvent = new Button.ButtonClickedEvent();
		buttonClickedEvent.AddListener(delegate { 
			GameManager.Instance.StartMainMenuScreen();
		});

		mainMenuTopPanel.Enable(buttonClickedEvent);
		mainMenuTopPanel.dungeonButton.gameObject.SetActive (false);
		mainMenuTopPanel.raidButton.gameObject.SetActive (false);

		foreach (HeroSelectionPanel panel in heroSelectionPanelsPrefabs) {
            HeroSelectionPanel heroSelectionPanel = Instantiate<HeroSelectionPanel>(panel);
			RectTransform rect = heroSelectionPanel.GetComponent<RectTransform> ();
			rect.SetParent (scrollviewParent);
			// SetParent keeps world scale by default, so the local scale is reset to 1 to undo the
			// parent's scaling.
			rect.localScale = new Vector3 (1, 1, 1);

			heroSelectionPanels.Add (heroSelectionPanel);
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
}
