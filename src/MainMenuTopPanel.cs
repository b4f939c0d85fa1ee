/*
 * Drives the top bar of the main menu. The Enable overloads show the bar and install the caller's
 * click events: the first sets only the back button, the second also sets dungeon and raid, and
 * the third sets stats, dungeon and raid. Disable strips those events and hides the bar, and
 * UpdateCoin runs on Start and on every Enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuTopPanel : MonoBehaviour
{
    public Button buyCoinButton;
    public Button backButton;
    public Button statsButton;
    public Button dungeonButton;
    public Button raidButton;
    public Text coinText;

    void Start()
    {
        UpdateCoin();
    }

    public void Enable(Button.ButtonClickedEvent onClickedCallback) {
        UpdateCoin();
        gameObject.SetActive(true);
        backButton.onClick.RemoveAllListeners();
        // The caller's event object itself becomes the button's onClick, so a later
        // RemoveAllListeners, as in Disable, clears that shared object's runtime listeners too.
        backButton.onClick = onClickedCallback;
        backButton.enabled = true;
    }

    public void Enable(Button.ButtonClickedEvent onClickedBack, Button.ButtonClickedEvent onClickedDungeon, Button.ButtonClickedEvent onClickedRaid)
    {
        UpdateCoin();
        gameObject.SetActive(true);
        backButton.onClick.RemoveAllListeners();
        backButton.onClick = onClickedBack;
        backButton.enabled = true;
        dungeonButton.gameObject.SetActive(true);
        dungeonButton.onClick.RemoveAllListeners();
        dungeonButton.onClick = onClickedDungeon;
        dungeonButton.enabled = true;
        raidButton.gameObject.SetActive(true);
        raidButton.onClick.RemoveAllListeners();
        raidButton.onClick = onClickedRaid;
        raidButton.enabled = true;
    }

    public void Enable(Button.ButtonClickedEvent onClickedBack, Button.ButtonClickedEvent onClickedStats, Button.ButtonClickedEvent onClickedDungeon, Button.ButtonClickedEvent onClickedRaid) {
        UpdateCoin();
        gameObject.SetActive(true);
        statsButton.onClick.RemoveAllListeners();
        statsButton.onClick = onClickedStats;
        statsButton.enabled = true;
        dungeonButton.gameObject.SetActive(true);
        dungeonButton.onClick.RemoveAllListeners();
        dungeonButton.onClick = onClickedDungeon;
        dungeonButton.enabled = true;
        raidButton.gameObject.SetActive(true);
        raidButton.onClick.RemoveAllListeners();
        raidButton.onClick = onClickedRaid;
        raidButton.enabled = true;
        Debug.Log("top panel Enable");
    }

    public void Disable() {
        backButton.onClick.RemoveAllListeners();
        dungeonButton.onClick.RemoveAllListeners();
        raidButton.onClick.RemoveAllListeners();
        // Dungeon and raid are hidden here and shown again only by the overloads that take their
        // callbacks.
        dungeonButton.gameObject.SetActive(false);
        raidButton.gameObject.SetActive(false);
        gameObject.SetActive(false);
        Debug.Log("top panel disable");
    }

    public void UpdateCoin()
    {
    }
}
