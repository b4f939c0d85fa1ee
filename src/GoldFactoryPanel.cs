/*
 * Shows the gold held by the factory against its limit, as a fill bar and an "amount/limit" label,
 * and enables the take and double buttons only when there is gold to collect. UpdateTotalGold
 * caches the two values that Show and GetTotalGold read.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GoldFactoryPanel : MonoBehaviour {

	public RectTransform panel;
	public Text goldText;
	public Image goldBar;
	public Button takeGoldButton;
	public Button doubleGoldButton;

	private long totalGold;
	private long limitGold;

	public void UpdateTotalGold() {
		totalGold = GameContants.GetGoldFromFactory ();
		limitGold = GameContants.GetGoldFactoryLimit ();
		Debug.Log ("gold factory: " + totalGold);
	}

	public long GetTotalGold() {
		return totalGold;
	}

	public void Show() {
		UpdateTotalGold ();

		// Adding 0.0f forces float division; for example, 250 of 1000 gives a fill of 0.25 instead
		// of integer 0.
		goldBar.fillAmount = (totalGold + 0.0f) / limitGold;
		goldText.text = GameContants.NumberToString (totalGold) + "/" + GameContants.NumberToString(limitGold);
		takeGoldButton.interactable = totalGold > 0;
		doubleGoldButton.interactable = MonetizationManager.Instance.IsRewardVideoAvailable() && totalGold > 0;

		gameObject.SetActive (true);
		// The panel rests at y -80, not 0, and Hide deactivates it only after it reaches -1800.
		panel.DOAnchorPosY (-80, GameContants.Values.PANEL_MOVE_UP_TIME);
	}

	public void Hide() {
		panel.DOAnchorPosY (-1800, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() => { 
			gameObject.SetActive (false);
		});
	}

}
