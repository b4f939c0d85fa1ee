/*
 * Hero preparation screen before a dungeon. Its close button resumes gameplay and refreshes hero
 * stats, each activation refreshes the stat panel, and StartGame hands off to the gameplay loading
 * screen.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PrepareHeroScreen : GameScreen
{
    public HeroStatPanel heroStatPanel;
    public DungeonPanel dungeonPanel;
    public Button closeButton;

    private void Start()
    {
        closeButton.onClick.AddListener(() =>
        {
            GameplayManager.Instance.SetPause(false);
            GameplayManager.Instance.RefreshHeroStats(false);
        });
    }

    private void OnEnable()
    {
        // Runs on every activation, so the stats are current each time the screen opens.
        heroStatPanel.RefreshData();
    }

    public void RefreshHeroData()
    {

    }

    public void StartGame()
    {
		GameManager.Instance.StartGameplayLoadingScreen();
    }
}
