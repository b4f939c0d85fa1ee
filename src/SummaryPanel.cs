/*
 * Final run summary that shows earned and bonus gold. On Main menu it applies the bonus gold to
 * the saved game, refreshes the gameplay gold counter and ends the game.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SummaryPanel : MonoBehaviour {
	public RectTransform panel;
	public Text earnedGoldText;

	public void Show() {
		UpdateGoldText ();
		gameObject.SetActive (true);
		panel.DOAnchorPosY (0, GameContants.Values.PANEL_MOVE_UP_TIME);
	}

	private void UpdateGoldText() {
		long earnedGold = GameDataManager.Instance.GetNewSavedGame ().GetEarnedGold ();
		long bonusGold = GameDataManager.Instance.GetNewSavedGame ().GetBonusGold ();
		earnedGoldText.text = string.Format("{0}<color=#00FF00>(+{1})</color>", GameContants.NumberToString(earnedGold), GameContants.NumberToString(bonusGold));
	}

	/// <summary>
	/// Unlike the pause menu route, this does not spend the free buff. The panel slides away while
	/// EndGame runs.
	/// </summary>
	public void ClickMainMenu() {
		panel.DOAnchorPosY (-1400, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete (delegate() {
			gameObject.SetActive(false);
		});

		SoundManager.Instance.Play ("sell_buy_item");

		GameDataManager.Instance.GetNewSavedGame().ApplyBonusGold();
		GameManager.Instance.GetCurrentScreen<GameplayScreen>().UpdateGoldText();

		MonetizationManager.Instance.HideAdmobBanner ();

		GameManager.Instance.EndGame();
	}
}
