/*
 * Lists a hero class's four skills as icon buttons. Show stores the class, loads its skill upgrade
 * list and sets each icon. It then rewires each button to report the class and skill index to the
 * HeroSkillPanelListener, which must be registered beforehand.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PromptHeroSkillPanel : MonoBehaviour {
    public interface HeroSkillPanelListener {
        void OnClickSkill(string heroClass, int skillIndex);
    }

    [SerializeField]
    private RectTransform panel;
    [SerializeField]
    private List<Image> skillIcons;
    [SerializeField]
    private List<Button> skillButtons;
    private HeroSkillUpgradeList heroSkillUpgradeList;
    private HeroSkillPanelListener listener;

    private string heroClass;
    private bool showUpgrade;

    public void SetHeroSkillPanelListener(HeroSkillPanelListener _listener) {
        listener = _listener;
    }

    /// <summary>
    /// Indices 0 to 3 are fixed, so skillButtons needs at least four entries. index copies i
    /// because a C# for variable is shared by all iterations; capturing i directly would make every
    /// button report 4.
    /// </summary>
    private void SetUpListener(string _heroClass) {
        for (int i = 0; i != 4; ++i) {
            int index = i;
            Button button = skillButtons[i];
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() => {
                listener.OnClickSkill(_heroClass, index);
            });
        }
    }

    public void Show(string heroClass, bool _showupgrade) {
        this.heroClass = heroClass;
        this.showUpgrade = _showupgrade;
        Show();
    }

    public void Show() {
        SoundManager.Instance.PlayOpenWindowSound();
        UpdateHeroSkillData(heroClass);

        gameObject.SetActive(true);
        panel.DOAnchorPosY(0, GameContants.Values.PANEL_MOVE_UP_TIME, true).OnComplete(() => {
        });
    }

    public void Hide() {
        panel.DOAnchorPosY(-1700, GameContants.Values.PANEL_MOVE_DOWN_TIME, true).OnComplete(() => {
            gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// Assumes the upgrade list and skillIcons each hold at least four entries.
    /// </summary>
    private void UpdateHeroSkillData(string _heroClass) {
        heroSkillUpgradeList = GameDataManager.Instance.GetHeroSkillUpgrade(_heroClass);

        for (int i = 0; i != 4; ++i) {
            skillIcons[i].sprite = heroSkillUpgradeList.GetSkillUpgrade(i).skillIcons;
        }

        SetUpListener(_heroClass);
    }
}
