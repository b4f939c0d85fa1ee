using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen listing one panel per hero, built from prefabs when the screen starts.
/// </summary>
public class HeroSelectionScreen : GameScreen 
{
    public RectTransform scrollviewParent;

    List<HeroSelectionPanel> heroSelectionPanels = new List<HeroSelectionPanel>();
    public List<HeroSelectionPanel> heroSelectionPanelsPrefabs;
    private static UnityEngine.Events.UnityAction bgb;

    void Start() {
        base.Start();

        // The back action of the top panel returns to the main menu; dungeon and raid buttons are
        // hidden on this screen.
        Button.ButtonClickedEvent bgb = new Button.ButtonClickedEvent();
        bgb.AddListener(() => GameManager.Instance.StartMainMenuScreen());
        mainMenuTopPanel.Enable(bgb);
        mainMenuTopPanel.dungeonButton.gameObject.SetActive(false);
        mainMenuTopPanel.raidButton.gameObject.SetActive(false);
        foreach (HeroSelectionPanel temp in heroSelectionPanelsPrefabs) {
            HeroSelectionPanel panel = Instantiate(temp);
            panel.GetComponent<RectTransform>().SetParent(scrollviewParent);
            // Scale is set back to one after reparenting so the panels are not shrunk or stretched
            // by the scroll view's scale.
            panel.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            heroSelectionPanels.Add(panel);
        }
    }

    void Update() {

    }
}
