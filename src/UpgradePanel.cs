/*
 * An upgrade list panel of the castle (party or mastery upgrades) that slides up into view and
 * back down out of it.
 */
using DG.Tweening;
using UnityEngine;

public class UpgradePanel : MonoBehaviour
{
	public RectTransform panel;

	public void Show()
	{
		SoundManager.Instance.PlayOpenWindowSound();
		gameObject.SetActive(true);
		panel.DOAnchorPosY(-110f, GameContants.Values.PANEL_MOVE_UP_TIME, true);
	}

	public void Hide()
	{
		// Deactivated only once the slide ends, so the panel stays visible while it moves down.
		panel.DOAnchorPosY(-1800f, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(() =>
		{
			gameObject.SetActive(false);
		});
	}
}
