/*
 * Slides a panel in and out. On the first Update after updateHeight becomes true, it resizes the
 * panel once to its children's total height plus 100, then clears the flag.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class CombineEquipmentPanel : MonoBehaviour
{
    public List<RectTransform> childs;
    public RectTransform panel;

    private bool updateHeight;
    
    private void Update()
    {
        if (updateHeight)
        {
            this.panel.sizeDelta = new Vector2(this.panel.sizeDelta.x, GetTotalHeight());
            updateHeight = false;
        }
    }

    /// <summary>
    /// Two children of 300 and 250 give 650.
    /// </summary>
    private float GetTotalHeight()
    {
        float height = 0;
        foreach (RectTransform child in childs)
        {
            height += child.sizeDelta.y;
        }
        height += 100;
        return height;
    }
    
    public void Show()
    {
        this.gameObject.SetActive(true);
        this.panel.DOAnchorPosY(-100, GameContants.Values.PANEL_MOVE_UP_TIME).OnComplete(() =>
        {

        });
    }

    public void Hide()
    {
        this.panel.DOAnchorPosY(-2000, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
    }
}
