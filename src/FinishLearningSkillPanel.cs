/*
 * Holds references to a dialog, an animated hero image, a finish text, a close button and an
 * index, with no behaviour of its own.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class FinishLearningSkillPanel : MonoBehaviour{

	public RectTransform dialog;
	public ImageAnimation heroSprite;
	public Text finishText;
	public Button closeButton;

	private int currentIndex;

}
