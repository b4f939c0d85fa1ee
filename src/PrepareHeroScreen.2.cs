using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen for inspecting heroes before a run. Stats are refreshed each time it is enabled.
/// </summary>
public class PrepareHeroScreen : GameScreen
{
    public HeroStatPanel heroStatPanel;
    public DungeonPanel dungeonPanel;
    public Button closeButton;

    private void Start()
    {
        // Closing unpauses gameplay and recomputes hero stats.
        closeButton.onClick.AddListener(() => {
            GameplayManager.Instance.SetPause(false);
            GameplayManager.Instance.RefreshHeroStats(false);
        });
    }

    private void OnEnable()
    {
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
