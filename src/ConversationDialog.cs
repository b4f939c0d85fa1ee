/*
 * Shows the entries of a ConversationList one at a time in a sliding dialog panel.
 * ShowConversation resets the index and shows the first entry. Each NextConversation call then
 * either rewires the next button to advance again or, on the last entry, makes it slide the panel
 * out, hide the object and run the close action. An entry with a condition keeps the next button
 * locked until EnableNextButton is called.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class ConversationDialog : MonoBehaviour
{
    /// <summary>
    /// These are anchored Y targets for the slide tweens: InitPosY when hiding, MoveDownPosY when
    /// shown and MoveUpPosY only from MoveUp.
    /// </summary>
    private const float InitPosY = -330f;
    private const float MoveUpPosY = 340f;
    private const float MoveDownPosY = 25f;
    private const float SLIDE_INTERVAL = 0.35f;

    private UnityAction closeButtonAction;
    private UnityAction skipButtonAction;

    public Image background;
    public RectTransform dialogPanel;
    public ImageAnimation speakerImageAnimation;
    public Text conversationText;
    public Button nextButton;
    public Button skipButton;

    private int currentConversationIndex = 0;
    private ConversationList conversationList;
    private ConversationData currentConversationData;
    private bool isShowing = false;

    public bool IsShowing() => isShowing;

    /// <summary>
    /// The enabled flag changes at once, so on hide the image turns off before its short fade ends.
    /// </summary>
    public void SetActiveBackground(bool active)
    {
        background.DOFade(active ? 0.85f : 0f, 0.01f);
        background.enabled = active;
    }

    public string GetCurrentConversationTag() => currentConversationData.tag;

    public void SetCloseButtonAction(UnityAction _closeButtonAction) => closeButtonAction = _closeButtonAction;

    public void SetEnableSkipButton(bool enable) => skipButton.gameObject.SetActive(enable);

    /// <summary>
    /// RemoveAllListeners stops repeated calls from stacking, and the built-in hide listener is
    /// added first, so isShowing is cleared before the given action runs.
    /// </summary>
    public void SetSkipButtonAction(UnityAction skipButtonAction)
    {
        skipButton.onClick.RemoveAllListeners();
        skipButton.onClick.AddListener(() =>
        {
            isShowing = false;
            dialogPanel.DOAnchorPosY(InitPosY, SLIDE_INTERVAL, true).OnComplete(() => {
                SetActiveBackground(false);
                gameObject.SetActive(false);
            });
        });
        skipButton.onClick.AddListener(skipButtonAction);
    }

    public void MoveUp(float delay) => dialogPanel.DOAnchorPosY(MoveUpPosY, SLIDE_INTERVAL, true);

    public void MoveDown(float delay) => dialogPanel.DOAnchorPosY(MoveDownPosY, SLIDE_INTERVAL, true);

    public void ShowConversation(ConversationList _conversationList)
    {
        // If the list has a single entry, NextConversation clears this flag straight away.
        isShowing = true;
        gameObject.SetActive(true);
        
        SetActiveBackground(false);
        dialogPanel.DOAnchorPosY(MoveDownPosY, SLIDE_INTERVAL, true);
        
        // The index goes back to 0 so the same dialog can show another list.
        currentConversationIndex = 0;
        conversationList = _conversationList;
        NextConversation();
    }

    public void EnableNextButton() => nextButton.interactable = true;

    public void NextConversation()
    {
        // The index is read before it is incremented, so the check below sees how many entries
        // have been shown. With three entries, the third call reads index 2 and leaves 3, which
        // takes the final branch. An empty list makes the first read throw.
        currentConversationData = conversationList.GetConversationData(currentConversationIndex);
        nextButton.interactable = !currentConversationData.hasCondition;
        currentConversationIndex++;

        speakerImageAnimation.sprites = currentConversationData.speakerSprites;
        conversationText.text = currentConversationData.GetLocalizedConversation();
        if (currentConversationIndex < conversationList.GetTotalConversation())
        {
            // Listeners are cleared before they are added again, so each click moves forward one
            // entry.
            nextButton.onClick.RemoveAllListeners();
            // An entry's callback runs when that entry is shown, and only for entries before the
            // last.
            if (currentConversationData.GetCallback() != null)
            {
                currentConversationData.GetCallback()();
            }
            nextButton.onClick.AddListener(NextConversation);
        }
        else
        {
            // The flag is cleared as soon as the last entry is shown, before the player closes it.
            isShowing = false;

            nextButton.onClick.RemoveAllListeners();
            nextButton.onClick.AddListener(() =>
            {
                dialogPanel.DOAnchorPosY(InitPosY, SLIDE_INTERVAL, true).OnComplete(() =>
                {
                    SetActiveBackground(false);
                    gameObject.SetActive(false);
                });
            });

            // The close action runs on the same click as the slide, while the tween is still
            // going.
            if (closeButtonAction != null)
            {
                nextButton.onClick.AddListener(closeButtonAction);
            }
        }
    }
}
