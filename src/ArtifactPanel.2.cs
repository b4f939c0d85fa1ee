using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArtifactPanel : MonoBehaviour
{
    public RectTransform panel;
    public GameObject bossPanel;

    private List<BossPanel> bossPanels;

    public void Init()
    {
        bossPanels = new List<BossPanel>();
        foreach (Transform bp in bossPanel.transform)
        {
            bossPanels.Add(bp.GetComponent<BossPanel>());
        }

        List<string> bosses = GameContants.GetBossList();
        // Boss panels are matched to the boss list by position, so the child order under bossPanel
        // must follow GetBossList, and the list needs at least as many entries as there are
        // children.
        for (int i = 0; i != bossPanels.Count; ++i)
        {
            Boss boss = GameDataManager.Instance.GetBossData(bosses[i]);
            BossEquipment bossEquipment = GameDataManager.Instance.GetBossEquipment(bosses[i]);

            // Init must run before ShowData, because ShowData indexes the icon color effects that
            // Init collects.
            bossPanels[i].Init();
            bossPanels[i].ShowData(boss, bossEquipment);
        }
    }

    public void Show()
    {
        SoundManager.Instance.PlayOpenWindowSound();

        gameObject.SetActive(true);

        panel.DOAnchorPosY(-70, GameContants.Values.PANEL_MOVE_UP_TIME).OnComplete(() =>
        {
        });
    }

    public void Hide()
    {
        // Hide slides the panel off screen first and deactivates it only when the tween completes,
        // so the slide stays visible.
        panel.DOAnchorPosY(-1870, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
