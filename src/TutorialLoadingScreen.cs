/*
 * Loading screen that shows one tutorial tip picked at Start. Next cycles through the templates in
 * order, and LoadGameplay moves on to gameplay. templates must hold at least one entry.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TutorialLoadingScreen : GameScreen
{
	[SerializeField]
	private List<TutorialTemplate> templates;

	[SerializeField]
	private Image icon;

	[SerializeField]
	private Text tutorialText;

	private int index;

	protected override void Start()
	{
		base.Start();

		RandomLoadingScreen();
	}

	private void RandomLoadingScreen()
	{
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		int maxReachedFloor = savedGame.GetMaxReachFloor();

		int randomIndex = 0;
		// Below max floor 10, only the first template appears. From floor 10 on, any template can
		// appear, since Random.Range with ints excludes the upper bound.
		if(maxReachedFloor >= 10)
        {
			randomIndex = Random.Range(0, templates.Count);
		}

		TutorialTemplate template = templates[randomIndex];
		icon.sprite = template.GetIcon();
		tutorialText.text = template.GetLocalizedTutorialString();
	}

	public void LoadGameplay()
	{
		GameManager.Instance.StartGameplayScreen();
	}

	/// <summary>
	/// Shows templates[index] with its raw unescaped text rather than the localized string, then
	/// wraps index back to 0 after the last template.
	/// </summary>
	public void Next()
	{
		TutorialTemplate template = templates[index];
		icon.sprite = template.GetIcon();
		tutorialText.text = template.GetTutorialText();

		index++;
		if (index >= templates.Count)
		{
			index = 0;
		}
	}
}
