/*
 * Shows the icon of one boss artifact, picked by index from that boss's equipment icons, and
 * slides the panel in and out.
 */
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class UnlockArtifactPanel : MonoBehaviour
{
	public RectTransform panel;

	public Image artifactImage;

	public void Show(string bossKey, int artifactIndex)
	{
		BossEquipment equipment = GameDataManager.Instance.GetBossEquipment(bossKey);



		// artifactIndex must be a valid index into the icons of the given boss.
		artifactImage.sprite = equipment.icons[artifactIndex];

		gameObject.SetActive(true);
		panel.DOAnchorPosY(0f, GameContants.Values.PANEL_MOVE_UP_TIME, true).OnComplete(() => {

		});
	}

	public void Hide()
	{
		panel.DOAnchorPosY(-1600f, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(() => {
			gameObject.SetActive(false);
		});
	}
}
