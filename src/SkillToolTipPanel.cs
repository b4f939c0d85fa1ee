/*
 * Slides up a tooltip whose localized text has its {EXP_BASE_BONUS} and {ADDITIONAL_EXP_BONUS}
 * placeholders filled from game constants; Hide slides it down and then deactivates it.
 */
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SkillToolTipPanel : MonoBehaviour
{
	[SerializeField]
	private RectTransform panel;

	[SerializeField]
	private Text infoText;

	public void Show()
	{
		SoundManager.Instance.PlayOpenWindowSound();

		// The text is rebuilt on every Show, so it follows the current language.
		LocalizedString tooltipString = "skill_info_tooltip";
		infoText.text = tooltipString.ToString().Replace("{EXP_BASE_BONUS}", GameContants.Values.BASE_EXP_MULTIPLIER_PER_REBIRTH_BONUS.ToString())
								.Replace("{ADDITIONAL_EXP_BONUS}", GameContants.Values.EXP_MULTIPLIER_PER_REBIRTH_BONUS.ToString());

		gameObject.SetActive(true);
		panel.DOAnchorPosY(0f, GameContants.Values.PANEL_MOVE_UP_TIME, true).OnComplete(() => {

		});
	}

	public void Hide()
	{
		panel.DOAnchorPosY(-1300f, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(() => {
			gameObject.SetActive(false);
		});
	}
}
