using DG.Tweening;
using I2.Loc;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class BossPanel : MonoBehaviour
{
    public RectTransform panel;
    public Text bossNameText;
    public ImageAnimation imageAnimation;
    public _2dxFX_Color bossFxColor;
    public List<Image> equipqmentIcons;
    public List<Text> statTexts;
    public Button mainMenuButton;
    public Button continueButton;
    public Button restartButton;
    public Text restartText;

    private List<_2dxFX_Color> fxColors;

    public void Init()
    {
        // The color effects are taken from the icons in the same order, so equipqmentIcons[i] and
        // fxColors[i] always refer to the same icon.
        fxColors = new List<_2dxFX_Color>();
        foreach (var icon in equipqmentIcons)
        {
            fxColors.Add(icon.GetComponent<_2dxFX_Color>());
        }

        SetEnableMainMenuButton(false);
    }        

    public void ShowData(Boss boss, BossEquipment bossEquipment)
    {
        bool hasMet = GameDataManager.Instance.GetNewSavedGame().HasMetThisBoss(boss.bossKey);
        // An unmet boss shows its name with every character replaced by '?' except line breaks, so
        // a two-line name keeps its layout.
        bossNameText.text = hasMet == true ? boss.unitName : new string(boss.unitName.Select(r => r == '\n' ? '\n' : '?').ToArray());
        // The color effect is enabled only while the boss is unmet, marking it as not yet seen.
        bossFxColor.enabled = !hasMet;
        imageAnimation.sprites = boss.GetComponent<SpriteAnimation>().sprites;

        List<bool> artifactList = GameDataManager.Instance.GetNewSavedGame().GetArtifactList(boss.bossKey);
        // The loop runs over the boss's icon count, so the icon, text and artifact lists must each
        // hold at least that many entries.
        for (int i = 0; i != bossEquipment.icons.Count; ++i)
        {
            equipqmentIcons[i].sprite = bossEquipment.icons[i];
            // An artifact that is not yet owned keeps its color effect enabled.
            fxColors[i].enabled = !artifactList[i];
            statTexts[i].text = ArtifactStatsGenerator.GetArtifactStatsString(i, artifactList[i]);
        }
    }

    public void SetEnableMainMenuButton(bool enable)
    {
        // Main menu and continue buttons are optional, and a panel without them simply skips the
        // call.
        if (mainMenuButton != null)
        {
            mainMenuButton.gameObject.SetActive(enable);
        }
    }

    public void SetEnableContinueButton(bool enable)
    {
        if (continueButton != null)
        {
            continueButton.gameObject.SetActive(enable);
        }
    }

    public void Show()
    {
        LocalizedString restartStr = "gameplay_menu_restart";
        restartText.text = restartStr.ToString();

        gameObject.SetActive(true);

        panel.DOAnchorPosY(0, GameContants.Values.PANEL_MOVE_UP_TIME).OnComplete(() =>
        {
        });
    }

    public void Hide()
    {
        panel.DOAnchorPosY(-1700, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    public void UpdateCountdownBeforeRestart(int countdown)
    {
        LocalizedString restartStr = "gameplay_menu_restart";
        // With countdown 3 this shows the localized restart label followed by "(3)".
        restartText.text = string.Format("{0}({1})", restartStr.ToString(), countdown);
    }
}
