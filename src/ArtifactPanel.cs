/*
 * Fills a stack of boss panels and slides the artifact panel on and off screen. Init must run
 * before Show. It collects one BossPanel from each child of bossPanel and pairs each one, by
 * position, with the boss key at the same index. It then initialises each panel and passes it that
 * boss's data and equipment.
 */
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
        // Children are read in hierarchy order, and that order decides which boss key each panel
        // gets.
        foreach (Transform child in bossPanel.transform)
        {
            bossPanels.Add(child.GetComponent<BossPanel>());
        }

        List<string> bossKeyList = GameContants.GetBossList();
        for (int i = 0; i != bossPanels.Count; i++)
        {
            Boss boss = GameDataManager.Instance.GetBossData(bossKeyList[i]);
            BossEquipment bossEquipment = GameDataManager.Instance.GetBossEquipment(bossKeyList[i]);
            bossPanels[i].Init();
            bossPanels[i].ShowData(boss, bossEquipment);
        }
    }

    public void Show()
    {
        SoundManager.Instance.PlayOpenWindowSound();
        this.gameObject.SetActive(true);
        this.panel.DOAnchorPosY(-100, GameContants.Values.PANEL_MOVE_UP_TIME).OnComplete(() =>
        {
            
        });
    }

    public void Hide()
    {
        // The object is deactivated only when the slide ends, so the panel stays visible while it
        // moves down.
        this.panel.DOAnchorPosY(-1870, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
    }
}
