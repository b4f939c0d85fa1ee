using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tooltip panel explaining skill experience bonuses. It slides up from below when shown and slides
/// down before it is deactivated.
/// </summary>
public class SkillToolTipPanel : MonoBehaviour
{
    [SerializeField] private RectTransform panel;
    [SerializeField] private Text infoText;

    public void Show()
    {
        SoundManager.Instance.PlayOpenWindowSound();
        I2.Loc.LocalizedString skillInfoTooltip = "skill_info_tooltip";
        // The localized template's placeholder tokens are swapped for the current per-rebirth
        // bonus constants, so the text follows the constants.
        infoText.text = skillInfoTooltip.ToString()
            .Replace("{EXP_BASE_BONUS}", GameContants.Values.BASE_EXP_MULTIPLIER_PER_REBIRTH_BONUS.ToString())
            .Replace("{ADDITIONAL_EXP_BONUS}", GameContants.Values.EXP_MULTIPLIER_PER_REBIRTH_BONUS.ToString());
        // The panel must be active before the tween starts, or the slide-in would not be visible.
        gameObject.SetActive(true);
        panel.DOAnchorPosY(0f, GameContants.Values.PANEL_MOVE_UP_TIME, true).OnComplete(() =>
        {
        });
    }

    public void Hide()
    {
        // Stays active until the slide-down finishes, so the exit animation plays before the
        // object turns off.
        panel.DOAnchorPosY(-1300, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }
}
