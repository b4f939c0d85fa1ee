using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using I2.Loc;

/// <summary>
/// End-of-run panel that shows earned and bonus gold and returns to the main menu.
/// </summary>
public class SummaryPanel : MonoBehaviour
{
	public RectTransform panel;
	public Text earnedGoldText;

	public void Show()
	{
		UpdateGoldText();
		gameObject.SetActive(true);
		panel.DOAnchorPosY(0, GameContants.Values.PANEL_MOVE_UP_TIME, true);
	}

	void UpdateGoldText()
	{
		long gold = GameDataManager.Instance.GetNewSavedGame().GetEarnedGold();
		long bonusGold = GameDataManager.Instance.GetNewSavedGame().GetBonusGold();
		earnedGoldText.text = string.Format("{0}<color=#00FF00>(+{1})</color>", GameContants.NumberToString(gold), GameContants.NumberToString(bonusGold));
	}

	public void ClickMainMenu()
	{
		panel.DOAnchorPosY(-1400, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(() =>
			{
				gameObject.SetActive(false);
			}
		);
		SoundManager.Instance.Play("sell_buy_item");
		// Bonus gold is added before the gold text refresh, so the total shown before leaving
		// includes it.
		GameDataManager.Instance.GetNewSavedGame().ApplyBonusGold();
		GameManager.Instance.GetCurrentScreen<GameplayScreen>().UpdateGoldText();
		MonetizationManager.Instance.HideAdmobBanner();
		GameManager.Instance.EndGame();
	}
}
