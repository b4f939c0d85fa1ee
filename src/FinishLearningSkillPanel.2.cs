using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Holds only references and an index; no behaviour is defined on it.
/// </summary>
public class FinishLearningSkillPanel : MonoBehaviour {
	public RectTransform dialog;
	public ImageAnimation heroSprite;
	public Text finishText;
	public Button closeButton;

	private int currentIndex;
}
