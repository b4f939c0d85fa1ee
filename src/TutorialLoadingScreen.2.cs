using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loading screen that shows one tutorial tip.
/// </summary>
public class TutorialLoadingScreen : GameScreen
{
    [SerializeField] List<TutorialTemplate> templates;
    [SerializeField] Image icon;
    [SerializeField] Text tutorialText;

    int index;

    protected override void Start()
    {
        base.Start();
        RandomLoadingScreen();
    }

    /// <summary>
    /// Players below max floor 10 always see the first template. From floor 10 on, any template may
    /// appear. The list must not be empty.
    /// </summary>
    private void RandomLoadingScreen() {
        NewSavedGame newSavedGame = GameDataManager.Instance.GetNewSavedGame();
        int val = newSavedGame.GetMaxReachFloor();
        int randomIndex = 0;
        if (val >= 10) {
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

    public void Next()
    {
        // Cycles through the templates in order and wraps to zero after the last one. This path
        // uses the raw text, not the localized string.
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
