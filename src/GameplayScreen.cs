/*
 * Drives the in-dungeon HUD and every overlay shown over a run: the currency counters, floor
 * label, pause panel, boss results, artifact unlock, game over and summary. Init refreshes the
 * counters and plays the first-fight tutorial conversation if it is not yet finished, then asks
 * GameplayManager to build the dungeon. The end-of-run panels share the dimming black background
 * and one restart countdown, which is held in countdownBeforeRestartTime and restartSeq. Every
 * path that leaves a result panel kills restartSeq first, so a pending tick cannot fire a second
 * restart. The restart and quit paths change the saved game in a fixed order before handing
 * control back to GameplayManager or GameManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using I2.Loc;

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
	public Text shardText;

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

	/// <summary>
	/// Set by ShowUnlockArtifactPanel so that the parameterless ShowBossPanel can open the results
	/// for the same boss once the artifact panel closes.
	/// </summary>
	private string bossKey;

	public GameObject bossHpPanel;
	public ImageAnimation bossImageAnimation;
	public HpBar bossHpBar;
	public Text bossName;

	/// <summary>
	/// Seconds left on the auto-restart countdown. It is reset to 5 by Init and by every restart,
	/// and each tick lowers it by one.
	/// </summary>
	private int countdownBeforeRestartTime;
	/// <summary>
	/// Holds only the most recent countdown tick, because each tick replaces it with a new
	/// sequence.
	/// </summary>
	private Sequence restartSeq;

	protected override void Start() {
	}

	public void Init(List<Hero> heroes) {
		countdownBeforeRestartTime = 5;
		UpdateGoldText ();
		UpdateGemText ();
		UpdateShardText ();
		bossPanel.Init ();

		// The tutorial check must run before GenerateDungeon because its result is passed in.
		// While the conversation shows, the pause button stays hidden until Close or Skip turns it
		// back on.
		bool isShowingConversation = UpdateTutorial ();

		GameplayManager.Instance.GenerateDungeon(isShowingConversation);
		if (isShowingConversation) {
		
			SetEnablePauseButton(false);
		}
	}

	private bool UpdateTutorial() {
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame ();

		if (!savedGame.IsTutorialFinish (GameContants.Tutorial.FirstFight.Value)) {
			UpdateFirstFightTutorial ();
			return true;
		}

		return false;
	}

	/// <summary>
	/// Close and Skip get identical handlers. Each re-enables pause, marks the first-fight tutorial
	/// finished in the saved game so this branch is not taken again, and resumes play through
	/// NextTurn(0.35f).
	/// </summary>
	private void UpdateFirstFightTutorial() {
		int index = GameContants.GetTutorialIndex (GameContants.Tutorial.FirstFight.Value);
		ConversationList conversationList = GameDataManager.Instance.conversationLists [index];

		conversationDialog.SetCloseButtonAction (delegate() {
			SetEnablePauseButton(true);
			GameDataManager.Instance.GetNewSavedGame().FinishTutorial(GameContants.Tutorial.FirstFight.Value);
			GameplayManager.Instance.NextTurn(0.35f);
		});

		conversationDialog.SetSkipButtonAction (delegate() {
			SetEnablePauseButton(true);
			GameDataManager.Instance.GetNewSavedGame().FinishTutorial(GameContants.Tutorial.FirstFight.Value);
			GameplayManager.Instance.NextTurn(0.35f);
		});
		conversationDialog.ShowConversation(conversationList);
	}

	public void ShowPausePanel() {
		pauseButton.gameObject.SetActive (false);
		GameplayManager.Instance.SetPause(true);
		ShowBlackBackground ();
		pausePanel.Show ();

        MonetizationManager.Instance.ShowAdmobBanner();
	}

	/// <summary>
	/// Unpauses at once. PausePanel.Hide also unpauses when its slide finishes, so the game ends up
	/// running either way.
	/// </summary>
	public void HidePausePanel() {
		pauseButton.gameObject.SetActive (true);
		GameplayManager.Instance.SetPause(false);

        MonetizationManager.Instance.HideAdmobBanner();

		HideBackBackground ();
		pausePanel.Hide ();

		MonetizationManager.Instance.HideAdmobBanner ();
	}

	public void Pause() {
		GameplayManager.Instance.SetPause(true);
	}

	public void Resume() {
		GameplayManager.Instance.SetPause(false);
	}

	/// <summary>
	/// Reached from the boss countdown or its button. It spends the free buff, restarts the dungeon
	/// floor and counts a play in the saved game before GameplayManager.Restart. Unlike the
	/// normal-level restart, it does not apply bonus gold, reset earned values or call Save.
	/// </summary>
	public void RestartAtBossLevel() {
		if (restartSeq != null) {
			restartSeq.Kill ();
		}

		countdownBeforeRestartTime = 5;

		bossPanel.Hide ();

		HideBackBackground ();

		MonetizationManager.Instance.HideAdmobBanner ();

		GameDataManager.Instance.GetNewSavedGame ().SpendFreeBuff ();
		GameDataManager.Instance.GetNewSavedGame().RestartDungeonFloor();
		GameDataManager.Instance.GetNewSavedGame().IncreasePlayTimeCounts();
		GameplayManager.Instance.Restart ();

		MonetizationManager.Instance.HideAdmobBanner ();
	}

	/// <summary>
	/// Bonus gold is applied before UpdateGoldText so that the counter includes it. Earned values
	/// are reset only after the bonus is applied, and the saved game is written with Save before
	/// GameplayManager.Restart runs.
	/// </summary>
	public void RestartAtNormalLevel() {
		if (restartSeq != null) {
			restartSeq.Kill ();
		}

		countdownBeforeRestartTime = 5;

		gameOverPanel.Hide ();

		HideBackBackground ();

		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame ();
		savedGame.ApplyBonusGold ();
		UpdateGoldText ();

		savedGame.SpendFreeBuff ();
		savedGame.ResetEarnedValue ();
		savedGame.RestartDungeonFloor ();
		savedGame.IncreasePlayTimeCounts();
		GameDataManager.Instance.Save ();

		GameplayManager.Instance.Restart ();

		MonetizationManager.Instance.HideAdmobBanner ();
	}

	/// <summary>
	/// Applies bonus gold, clears earned values and resets the dungeon floor before
	/// GameManager.EndGame. The restart paths restart the floor instead of resetting it. Unlike
	/// RestartAtNormalLevel, this path does not call Save.
	/// </summary>
	public void Quit() {
		if (restartSeq != null) {
			restartSeq.Kill ();
		}
		MonetizationManager.Instance.HideAdmobBanner ();

		GameDataManager.Instance.GetNewSavedGame ().SpendFreeBuff ();

		GameDataManager.Instance.GetNewSavedGame().ApplyBonusGold();
		GameDataManager.Instance.GetNewSavedGame().ResetEarnedValue();
		GameDataManager.Instance.GetNewSavedGame().ResetDungeonFloor();
		GameDataManager.Instance.GetNewSavedGame().IncreasePlayTimeCounts();
		GameManager.Instance.EndGame ();
	}

	private void OpenPrepareHeroScreen() {
		Debug.Log ("OpenPrepareHeroScreen");
		GameplayManager.Instance.SetPause (true);
		prepareHeroScreen.gameObject.SetActive (true);
	}

	/// <summary>
	/// The localized template contains a {FLOOR} placeholder. For floor 12, the placeholder becomes
	/// "12" in whichever language is active.
	/// </summary>
	public void UpdateDungeonFloorText() {
		int floor = GameDataManager.Instance.GetNewSavedGame().GetCurrentFloor();

		LocalizedString  locString = "gameplay_menu_floor";
		floorText.text = locString.ToString().Replace("{FLOOR}", floor.ToString());
	}

	public void UpdateHeroLevelText() {
	}

	public void UpdateGoldText() {
		long gold = GameDataManager.Instance.GetNewSavedGame().GetGold();
		goldText.text = GameContants.NumberToString(gold);
	}

	public void UpdateGemText() {
		gemText.text = GameContants.NumberToString(GameDataManager.Instance.GetNewSavedGame().GetGem());
	}

	public void UpdateShardText() {
		long shard = GameDataManager.Instance.GetNewSavedGame().GetShard();
		shardText.text = GameContants.NumberToString(shard);

		Debug.Log ("update shard: " + shard);
	}

	/// <summary>
	/// The interstitial ad is shown only when the AutoRestart party upgrade is locked. The countdown
	/// starts when it is unlocked or while a free auto-restart buff remains.
	/// </summary>
	public void ShowGameOverScreen() {
		MonetizationManager.Instance.IncreasePlayCount ();
		MonetizationManager.Instance.ShowAdmobBanner ();

		bool hasUseAutoRestart = GameDataManager.Instance.GetNewSavedGame ().IsPartyUpgradeUnlocked (GameContants.PartyUpgrade.AutoRestart.Value);
		if (!hasUseAutoRestart) {
			MonetizationManager.Instance.ShowInterstitial ();
		}

		ShowBlackBackground ();
		bossHpPanel.gameObject.SetActive (false);
		SetEnablePauseButton (false);
		floorPanel.gameObject.SetActive (false);
		gameOverPanel.Show ();

		if (CanUseAutoRestart ()) {
			UpdateCountdownNormalLevelBeforeRestart ();
		}
	}

	/// <summary>
	/// Returns early when the background is active with no fade running, so a second overlay does not
	/// restart the fade. The fade rises to 0.8 opacity.
	/// </summary>
	public void ShowBlackBackground() {
		if (blackBackground.gameObject.activeSelf && DOTween.Kill (blackBackground) == 0) {
			return;
		}

		blackBackground.gameObject.SetActive (true);
		blackBackground.DOFade (0.8f, GameContants.Values.PANEL_MOVE_UP_TIME);
	}

	/// <summary>
	/// The object is deactivated only in the fade's completion callback, once opacity reaches zero.
	/// </summary>
	public void HideBackBackground() {
		blackBackground.DOFade (0.0f, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(delegate() {
			blackBackground.gameObject.SetActive(false);                                                                                                        	
		});
	}

	public void ChangeSpeed() {
		// Flips a global static flag, so the change outlives this screen and affects any code that
		// reads SPEED_MODE.
		GameContants.Values.SPEED_MODE = !GameContants.Values.SPEED_MODE;
	}
		
	public void HidePauseAndFloor() {
		pauseButton.gameObject.SetActive (false);
		floorPanel.gameObject.SetActive (false);
	}

	public void SetEnablePauseButton(bool enable) {
		pauseButton.gameObject.SetActive (enable);
	}

	public void SetEnableFloorPanel(bool enable) {
		floorPanel.gameObject.SetActive (enable);
	}

	/// <summary>
	/// Hides the pause, floor and boss HP UI while the artifact unlock panel is shown.
	/// </summary>
	public void ShowUnlockArtifactPanel(string bossKey, int artifactIndex) {
		this.bossKey = bossKey;

		SetEnablePauseButton (false);
		SetEnableFloorPanel (false);
		bossHpPanel.SetActive (false);
		unlockArtifactPanel.Show (bossKey, artifactIndex);	
		ShowBlackBackground ();
	}

	public void ShowBossPanel() {
		unlockArtifactPanel.Hide ();	
		ShowBossPanel (bossKey);
	}

	public void ShowSummaryPanel() {
		if (restartSeq != null) {
			restartSeq.Kill ();
		}

		summaryPanel.Show ();

		bossPanel.Hide ();
	}

	private bool CanUseAutoRestart() {
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame ();
		return savedGame.IsPartyUpgradeUnlocked (GameContants.PartyUpgrade.AutoRestart.Value) || savedGame.GetFreeAutoRestartBuffCount () > 0;
	}

	/// <summary>
	/// The continue button is enabled only below the last floor of the current universe. With
	/// currentUniverse 2, floor 150 allows continuing but floor 200 does not. Each call also spends
	/// the free buff and counts a play, and it starts the boss countdown when AutoRestart is
	/// unlocked.
	/// </summary>
	public void ShowBossPanel(string bossKey) {
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame ();
		savedGame.SpendFreeBuff ();
		MonetizationManager.Instance.IncreasePlayCount ();

		int floor = savedGame.GetCurrentFloor ();
		int universe = savedGame.currentUniverse;
		bossPanel.SetEnableContinueButton (floor < universe * 100);
		bossPanel.SetEnableMainMenuButton (true);
		Boss boss = GameDataManager.Instance.GetBossData(bossKey);
		BossEquipment bossEquipment = GameDataManager.Instance.GetBossEquipment(bossKey);
		bossPanel.ShowData (boss, bossEquipment);
		bossPanel.Show ();

		ShowBlackBackground ();
		bossHpPanel.gameObject.SetActive (false);

		if (CanUseAutoRestart ()) {
			UpdateCountdownBossLevelBeforeRestart ();
		}
	}

	/// <summary>
	/// Like ContinueFromBossPanel, this lets the turn loop carry on, but it does not turn the pause
	/// and floor UI back on. It clears the wait-before-move flag, resets the countdown and calls
	/// NextTurn with the usual turn delay.
	/// </summary>
	public void CloseBossPanel() {
		if (restartSeq != null) {
			restartSeq.Kill ();
		}

		countdownBeforeRestartTime = 5;

		HideBackBackground ();
		bossPanel.Hide ();
		GameplayManager.Instance.SetHaveToWaitBeforeMove (false);
		GameplayManager.Instance.NextTurn (GameContants.Values.NEXT_TURN_DELAY);
	}

	public void ContinueFromBossPanel() {
		if (restartSeq != null) {
			restartSeq.Kill ();
		}

		countdownBeforeRestartTime = 5;

		HideBackBackground ();
		bossPanel.Hide ();
		SetEnablePauseButton (true);
		SetEnableFloorPanel (true);
		GameplayManager.Instance.ContinueFromBossLevel ();
	}

	/// <summary>
	/// Assigning AttachedUnit marks the bar as a non-hero bar, so only health is tracked for the
	/// boss.
	/// </summary>
	public void SetBoss(Monster boss) {
		bossName.text = boss.unitName;
		bossHpBar.AttachedUnit = boss;
		bossHpBar.gameObject.SetActive (true);
		bossHpPanel.SetActive (true);
	}

	public void SetEnableBossPanel(bool enable) {
		bossHpPanel.SetActive (enable);
	}

	/// <summary>
	/// Shows the current value, decrements it, then schedules itself one second later. Starting
	/// from 5, the panel shows 5, 4, 3, 2 and 1, and the restart fires on the tick where the value
	/// has reached 0, about five seconds after the first display.
	/// </summary>
	private void UpdateCountdownBossLevelBeforeRestart() {
		if (countdownBeforeRestartTime == 0) {
			RestartAtBossLevel ();
			return;
		}

		bossPanel.UpdateCountdownBeforeRestart (countdownBeforeRestartTime);
		countdownBeforeRestartTime--;

		restartSeq = DOTween.Sequence ();
		restartSeq.AppendCallback (delegate() {
			UpdateCountdownBossLevelBeforeRestart ();
		}).SetDelay (1.0f).Play ();
	}

	/// <summary>
	/// Works the same way as the boss countdown, but it updates gameOverPanel and ends in
	/// RestartAtNormalLevel.
	/// </summary>
	private void UpdateCountdownNormalLevelBeforeRestart() {
		if (countdownBeforeRestartTime == 0) {
			RestartAtNormalLevel ();
			return;
		}

		gameOverPanel.UpdateCountdownBeforeRestart (countdownBeforeRestartTime);

		countdownBeforeRestartTime--;


		restartSeq = DOTween.Sequence ();
		restartSeq.AppendCallback (delegate() {
			UpdateCountdownNormalLevelBeforeRestart ();
		}).SetDelay (1.0f).Play ();
	}
}
