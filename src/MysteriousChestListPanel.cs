/*
 * Collects the rank and price labels of the chest list rows and slides the list in and out.
 */
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class MysteriousChestListPanel : MonoBehaviour
{
    public RectTransform panel;
    public List<RectTransform> rows ;
    private List<Text> rankTexts;
    private List<Text> priceTexts;
    private string equipmentKey;

    public void Init()
    {
        rankTexts = new List<Text>();
        priceTexts = new List<Text>();

        // Each child of each row must have RankText and PriceText children; both lists grow
        // together in row-then-child order, so index i in each refers to the same entry.
        foreach (Transform row in rows)
        {
            foreach (Transform t in row)
            {
                rankTexts.Add(t.Find("RankText").GetComponent<Text>());
                priceTexts.Add(t.Find("PriceText").GetComponent<Text>());
            }
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);

        // Shows the list at -30 rather than 0 and hides it at -880.
        panel.DOAnchorPosY(-30, GameContants.Values.PANEL_MOVE_UP_TIME, true);
    }

    public void Hide()
    {
        panel.DOAnchorPosY(-880, GameContants.Values.PANEL_MOVE_DOWN_TIME, true)
        .OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
