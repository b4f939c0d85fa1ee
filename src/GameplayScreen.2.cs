using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-run screen that owns the HUD, pause, boss, game-over and summary panels and drives the
/// automatic restart countdown between them.
/// </summary>
public class GameplayScreen : GameScreen
{
	public HeroHUD hud;
	public List<HpBar> hpBars;
	public Image blackBackground;

	public ShopScreen shopScreen;
	public PausePanel pausePanel;
	public PrepareHeroScreen prepareHeroScreen;
	public GameOverPanel gameOverPanel;

	public Image test;

	public Text goldText;
	public Text gemText;

	public Button shopButton;

	public Button pauseButton;

	public GameObject floorPanel;
	public Text floorText;

	public Button heroButton;
	public Button dungeonButton;
	public Button raidButton;

	public List<HeroGameplayPanel> heroPanels;

	public ConversationDialog conversationDialog;

	public BossPanel bossPanel;
	public UnlockArtifactPanel unlockArtifactPanel;
	public SummaryPanel summaryPanel;

	string bossKey;

	public GameObject bossHpPanel;
	public ImageAnimation bossImageAnimation;
	public HpBar bossHpBar;
	public Text bossName;

	int countdownBeforeRestartTime;
	private Sequence restartSeq;

	protected override void Start()
	{
		
	}

	public void Init(List<Hero> heroes)
	{
		// The countdown starts at five seconds; both restart paths reset it to five so the next
		// death counts down in full again.
		countdownBeforeRestartTime = 5;
		UpdateGoldText();
		UpdateGemText();
		bossPanel.Init();
		// The tutorial check runs before the dungeon is generated because GenerateDungeon is told
		// whether this run is the tutorial.
		bool isTutorial = UpdateTutorial();
		GameplayManager.Instance.GenerateDungeon(isTutorial);
		if (isTutorial)
		{
			// The pause button stays hidden until the tutorial dialogue is closed or skipped,
			// which turns it back on.
			SetEnablePauseButton(false);
		}
	}

	bool UpdateTutorial()
	{
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		// Only the first-fight tutorial is checked; once it is marked finished, later runs skip
		// the dialogue.
		if (!savedGame.IsTutorialFinish(GameContants.Tutorial.FirstFight.Value))
		{
			UpdateFirstFightTutorial();
			return true;
		}
		return false;
	}

	void UpdateFirstFightTutorial()
	{
		int conversationListIndex = GameContants.GetTutorialIndex(GameContants.Tutorial.FirstFight.Value);
		ConversationList list = GameDataManager.Instance.conversationLists[conversationListIndex];
		// Close and skip do the same thing: mark the tutorial finished so it never shows again,
		// re-enable pause, and start the first turn after a short delay.
		conversationDialog.SetCloseButtonAction(() =>
		{
			SetEnablePauseButton(true);
			GameDataManager.Instance.GetNewSavedGame().FinishTutorial(GameContants.Tutorial.FirstFight.Value);
			GameplayManager.Instance.NextTurn(0.35f);
		});
		conversationDialog.SetSkipButtonAction(() =>
		{
			SetEnablePauseButton(true);
			GameDataManager.Instance.GetNewSavedGame().FinishTutorial(GameContants.Tutorial.FirstFight.Value);
			GameplayManager.Instance.NextTurn(0.35f);
		});
		conversationDialog.ShowConversation(list);
	}

	public void ShowPausePanel()
	{
		pauseButton.gameObject.SetActive(false);
		GameplayManager.Instance.SetPause(true);
		ShowBlackBackground();
		pausePanel.Show();
	}

	public void HidePausePanel()
	{
		pauseButton.gameObject.SetActive(true);
		GameplayManager.Instance.SetPause(false);
		MonetizationManager.Instance.HideAdmobBanner();
		HideBackBackground();
		pausePanel.Hide();
	}

	public void Pause()
	{
		GameplayManager.Instance.SetPause(true);
	}

	public void Resume()
	{
		GameplayManager.Instance.SetPause(false);
	}

	public void RestartAtBossLevel()
	{
		// Kill any pending countdown step so it cannot fire a second restart after this one.
		if (restartSeq != null)
		{
			restartSeq.Kill();
		}
		countdownBeforeRestartTime = 5;
		bossPanel.Hide();
		HideBackBackground();
		MonetizationManager.Instance.HideAdmobBanner();
		// Order matters: the free buff is spent and the floor reset before Restart rebuilds the
		// run from the saved game.
		GameDataManager.Instance.GetNewSavedGame().SpendFreeBuff();
		GameDataManager.Instance.GetNewSavedGame().RestartDungeonFloor();
		GameDataManager.Instance.GetNewSavedGame().IncreasePlayTimeCounts();
		GameplayManager.Instance.Restart();
	}

	public void RestartAtNormalLevel()
	{
		if (restartSeq != null)
		{
			restartSeq.Kill();
		}
		countdownBeforeRestartTime = 5;
		gameOverPanel.Hide();
		HideBackBackground();
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		// Bonus gold is applied and shown before the earned gold is reset, so the bonus is paid
		// out from this run's earnings and not lost.
		savedGame.ApplyBonusGold();
		UpdateGoldText();
		savedGame.SpendFreeBuff();
		savedGame.ResetEarnedGold();
		savedGame.RestartDungeonFloor();
		savedGame.IncreasePlayTimeCounts();
		// Saved before Restart so the paid-out gold survives if the new run is interrupted.
		GameDataManager.Instance.Save();
		GameplayManager.Instance.Restart();
	}

	public void Quit()
	{
		if (restartSeq != null)
		{
			restartSeq.Kill();
		}
		MonetizationManager.Instance.HideAdmobBanner();
		GameDataManager.Instance.GetNewSavedGame().SpendFreeBuff();
		// Like the normal restart, bonus gold is applied before earned gold is reset, but the
		// floor is reset fully instead of restarted.
		GameDataManager.Instance.GetNewSavedGame().ApplyBonusGold();
		GameDataManager.Instance.GetNewSavedGame().ResetEarnedGold();
		GameDataManager.Instance.GetNewSavedGame().ResetDungeonFloor();
		GameDataManager.Instance.GetNewSavedGame().IncreasePlayTimeCounts();
		GameManager.Instance.EndGame();
	}

	void OpenPrepareHeroScreen()
	{
		Debug.Log("OpenPrepareHeroScreen");
		GameplayManager.Instance.SetPause(true);
		prepareHeroScreen.gameObject.SetActive(true);
	}

	public void UpdateDungeonFloorText()
	{
		int floor = GameDataManager.Instance.GetNewSavedGame().GetCurrentFloor();
		LocalizedString str = "gameplay_menu_floor";
		// The localized text carries a {FLOOR} placeholder that is replaced with the floor number.
		floorText.text = str.ToString().Replace("{FLOOR}", "" + floor);
	}

	public void UpdateHeroLevelText()
	{
	}

	public void UpdateGoldText()
	{
		long gold = GameDataManager.Instance.GetNewSavedGame().GetGold();
		goldText.text = GameContants.NumberToString(gold);
	}

	public void UpdateGemText()
	{
		gemText.text = GameContants.NumberToString(GameDataManager.Instance.GetNewSavedGame().GetGem());
	}

	public void ShowGameOverScreen()
	{
		MonetizationManager.Instance.IncreasePlayCount();
		ShowBlackBackground();
		bossHpPanel.gameObject.SetActive(false);
		SetEnablePauseButton(false);
		floorPanel.gameObject.SetActive(false);
		gameOverPanel.Show();
		// Auto restart only counts down when the party upgrade is unlocked or a free auto-restart
		// buff is left.
		if (CanUseAutoRestart())
		{
			UpdateCountdownNormalLevelBeforeRestart();
		}
	}

	public void ShowBlackBackground()
	{
		// Returning early keeps a second call from restarting the fade on an overlay that is
		// already showing.
		if (blackBackground.gameObject.activeSelf)
		{
			return;
		}
		blackBackground.gameObject.SetActive(true);
		blackBackground.DOFade(0.8f, GameContants.Values.PANEL_MOVE_UP_TIME);
	}

	public void HideBackBackground()
	{
		// The overlay is deactivated only after the fade-out ends, so it never vanishes suddenly.
		blackBackground.DOFade(0.0f, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(
			() =>
			{
				blackBackground.gameObject.SetActive(false);
			}
		);
	}

	public void ChangeSpeed()
	{
		GameContants.Values.SPEED_MODE = !GameContants.Values.SPEED_MODE;
	}

	public void HidePauseAndFloor()
	{
		pauseButton.gameObject.SetActive(false);
		floorPanel.gameObject.SetActive(false);
	}

	public void SetEnablePauseButton(bool enable)
	{
		pauseButton.gameObject.SetActive(enable);
	}

	public void SetEnableFloorPanel(bool enable)
	{
		floorPanel.gameObject.SetActive(enable);
	}

	public void ShowUnlockArtifactPanel(string bossKey, int artifactIndex)
	{
		// The boss key is kept so the parameterless ShowBossPanel can open the right boss after
		// the artifact panel.
		this.bossKey = bossKey;
		
		SetEnablePauseButton(false);
		SetEnableFloorPanel(false);
		bossHpPanel.SetActive(false);
		unlockArtifactPanel.Show(bossKey, artifactIndex);
		ShowBlackBackground();
	}

	public void ShowBossPanel()
	{
		unlockArtifactPanel.Hide();
		ShowBossPanel(bossKey);
	}

	public void ShowSummaryPanel()
	{
		if (restartSeq != null)
		{
			restartSeq.Kill();
		}
		summaryPanel.Show();
		bossPanel.Hide();
	}

	bool CanUseAutoRestart()
	{
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		return savedGame.IsPartyUpgradeUnlocked(GameContants.PartyUpgrade.AutoRestart.Value) || savedGame.GetFreeAutoRestartBuffCount() > 0;
	}

	public void ShowBossPanel(string bossKey)
	{
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		savedGame.SpendFreeBuff();
		MonetizationManager.Instance.IncreasePlayCount();
		int currentFloor = savedGame.GetCurrentFloor();
		int currentUniverse = savedGame.currentUniverse;
		// Continue is offered only below the universe's last floor: in universe 2, floors below
		// 200 can continue, floor 200 cannot.
		bossPanel.SetEnableContinueButton(currentFloor < currentUniverse * 100);
		bossPanel.SetEnableMainMenuButton(true);
		Boss boss = GameDataManager.Instance.GetBossData(bossKey);
		BossEquipment bossEquipment = GameDataManager.Instance.GetBossEquipment(bossKey);
		bossPanel.ShowData(boss, bossEquipment);
		bossPanel.Show();
		ShowBlackBackground();
		bossHpPanel.gameObject.SetActive(false);

		if (CanUseAutoRestart())
		{
			UpdateCountdownBossLevelBeforeRestart();
		}
	}

	public void CloseBossPanel()
	{
		HideBackBackground();
		bossPanel.Hide();
		GameplayManager.Instance.SetHaveToWaitBeforeMove(false);
		GameplayManager.Instance.NextTurn(0.15f);
	}

	public void ContinueFromBossPanel()
	{
		if (restartSeq != null)
		{
			restartSeq.Kill();
		}
		HideBackBackground();
		bossPanel.Hide();
		SetEnablePauseButton(true);
		SetEnableFloorPanel(true);
		GameplayManager.Instance.SetHaveToWaitBeforeMove(false);
		GameplayManager.Instance.NextTurn(0.15f);
	}

	public void SetBoss(Monster boss)
	{
		bossName.text = boss.unitName;
		bossHpBar.AttachedUnit = boss;
		bossHpBar.gameObject.SetActive(true);
		bossHpPanel.SetActive(true);
	}

	public void SetEnableBossPanel(bool enable)
	{
		bossHpPanel.SetActive(enable);
	}

	void UpdateCountdownBossLevelBeforeRestart() 
	{
		// Each step shows the current number and then decrements it, so from 5 the panel shows
		// 5,4,3,2,1 one second apart and the restart runs on the next step.
		if (countdownBeforeRestartTime == 0)
		{
			RestartAtBossLevel();
		}
		else 
		{
			// The post-decrement passes the value before subtracting, so the panel shows the
			// number still left.
			bossPanel.UpdateCountdownBeforeRestart(countdownBeforeRestartTime--);
			restartSeq = DOTween.Sequence();
			restartSeq.AppendCallback(() =>
			{
				UpdateCountdownBossLevelBeforeRestart();
			});
			// The one-second delay before the callback is what paces the countdown; restartSeq
			// keeps the handle so the other paths can kill it.
			restartSeq.SetDelay(1.0f);
			restartSeq.Play();
		}
	}

	void UpdateCountdownNormalLevelBeforeRestart() 
	{
		if (countdownBeforeRestartTime == 0)
		{
			RestartAtNormalLevel();
		}
		else 
		{
			gameOverPanel.UpdateCountdownBeforeRestart(countdownBeforeRestartTime--);
			restartSeq = DOTween.Sequence();
			restartSeq.AppendCallback(() =>
			{
				UpdateCountdownNormalLevelBeforeRestart();
			});
			restartSeq.SetDelay(1.0f);
			restartSeq.Play();
		}
	}
}
