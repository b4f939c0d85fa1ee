/*
 * Places a pointer image over a target plus an offset. For a world object it converts the position
 * to screen space through the main camera; for a UI transform it uses the position directly. It
 * then pulses the image with half-second fade-in and fade-out tweens that start each other until
 * Hide kills them.
 */
using UnityEngine;
using DG.Tweening;

public class Hand : MonoBehaviour {

	private Transform attachedTransform;
	private RectTransform attachedRectTransform;

	private Sequence fadeSequence;

	private Vector3 offset;

	private bool isWorldPos;

	public void ShowWordTransform(Transform _attachedTransform, Vector3 _offset) {
		isWorldPos = true;
		attachedTransform = _attachedTransform;

		gameObject.SetActive (true);

		offset = _offset;
		// The position is computed once, at the time of the call, from Camera.main's
		// world-to-screen conversion.
		transform.position = Camera.main.WorldToScreenPoint (attachedTransform.position + offset);

		StartFadeIn ();
	}

	public void ShowRectTransform(Transform _attachedTransform, Vector3 _offset) {
		isWorldPos = false;
		attachedTransform = _attachedTransform;

		gameObject.SetActive (true);

		offset = _offset;
		transform.position = attachedTransform.position + offset;

		StartFadeIn ();
	}

	private void StartFadeOut() {
		UnityEngine.UI.Image image = GetComponent<UnityEngine.UI.Image>();
		image.DOFade (0, 0.5f).OnComplete(StartFadeIn);
	}

	private void StartFadeIn() {
		UnityEngine.UI.Image image = GetComponent<UnityEngine.UI.Image>();
		image.DOFade (1, 0.5f).OnComplete(StartFadeOut);
	}

	public void Hide() {
		UnityEngine.UI.Image image = GetComponent<UnityEngine.UI.Image>();
		// Killing the image's tweens breaks the fade chain; without this, each OnComplete would
		// start the next fade.
		DOTween.Kill (image, false);
		attachedTransform = null;
		gameObject.SetActive (false);
	}

}
