/*
 * Shows one boss with its name, animation, artifact icons and stat lines, plus main-menu, continue
 * and restart buttons and a restart countdown. Init must run before ShowData, because ShowData
 * indexes the fxColors list that Init builds from the icons. Show and Hide slide the panel
 * vertically, and Hide deactivates the object only after its slide ends.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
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
        // One color effect per icon, in the same order as equipqmentIcons, so index i in both
        // lists refers to the same icon.
        fxColors = new List<_2dxFX_Color>();
        foreach (Image image in equipqmentIcons)
        {
            fxColors.Add(image.GetComponent<_2dxFX_Color>());
        }
        
        this.SetEnableMainMenuButton(false);
    }

    public void ShowData(Boss boss, BossEquipment bossEquipment)
    {
        bool hasMetThisBoss = GameDataManager.Instance.GetNewSavedGame().HasMetThisBoss(boss.bossKey);
        // Until the boss is met, every character except line breaks becomes '?', so "Orc\nKing"
        // shows as "???\n????" and keeps its line layout.
        bossNameText.text = hasMetThisBoss ? boss.unitName : new string(boss.unitName.Select(r => r == '\n' ? '\n' : '?').ToArray());
        bossFxColor.enabled = !hasMetThisBoss;

        imageAnimation.sprites = boss.GetComponent<SpriteAnimation>().sprites;

        List<bool> artifactStatus = GameDataManager.Instance.GetNewSavedGame().GetArtifactList(boss.bossKey);
        // The loop runs over the boss's icons, and equipqmentIcons, fxColors, statTexts and
        // artifactStatus all use the same i, so each needs at least that many entries.
        for (int i = 0; i != bossEquipment.icons.Count; i++)
        {
            equipqmentIcons[i].sprite = bossEquipment.icons[i];
            // The color effect is on while the artifact is not owned, the same way the boss effect
            // is on while the boss is unmet.
            fxColors[i].enabled = !artifactStatus[i];
            statTexts[i].text = ArtifactStatsGenerator.GetArtifactStatsString(i, artifactStatus[i]);
        }
    }

    public void SetEnableMainMenuButton(bool enable)
    {
        // Either button may be left unassigned, and then these setters do nothing.
        if (this.mainMenuButton != null)
        {
            this.mainMenuButton.gameObject.SetActive(enable);
        }
    }

    public void SetEnableContinueButton(bool enable)
    {
        if (this.continueButton != null)
        {
            this.continueButton.gameObject.SetActive(enable);
        }
    }

    public void Show()
    {
        this.restartText.text = ((I2.Loc.LocalizedString)"gameplay_menu_restart").ToString();

        this.gameObject.SetActive(true);
        this.panel.DOAnchorPosY(0, GameContants.Values.PANEL_MOVE_UP_TIME).OnComplete(() =>
        {

        });
    }

    public void Hide()
    {
        this.panel.DOAnchorPosY(-1700, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(() =>
        {
            this.gameObject.SetActive(false);
        });
    }

    public void UpdateCountdownBeforeRestart(int countdown)
    {
        // Appends the countdown in parentheses, so 3 gives the localized label followed by "(3)".
        this.restartText.text = $"{((I2.Loc.LocalizedString)"gameplay_menu_restart").ToString()}({countdown})";
    }
}
