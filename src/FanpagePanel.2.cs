using UnityEngine;
using DG.Tweening;

/// <summary>
/// Panel with links out to social pages and game sharing.
/// </summary>
public class FanpagePanel : MonoBehaviour {

	public RectTransform panel;

	public void Show() {
		SoundManager.Instance.PlayOpenWindowSound ();
		gameObject.SetActive (true);
		panel.DOAnchorPosY (-80, GameContants.Values.PANEL_MOVE_UP_TIME);
	}

	public void Hide() {
		// Deactivated only once the slide-down finishes, so the animation stays visible.
		panel.DOAnchorPosY (-1800, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() => { 
			gameObject.SetActive (false);
		});
	}

	public void GoToFanpage() {
		MobileHelper.OpenFanpage ();
	}

	public void GoToReddit() {
		MobileHelper.OpenReddit ();
	}

	public void Share() {
		MobileHelper.ShareGame ();
	}

}
