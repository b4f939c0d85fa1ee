/*
 * Runs the home screen: it starts the menu music, sets up the panels and the castle, and then
 * either starts a tutorial or may show the interval rate dialog. Each button handler either
 * toggles between the merchant menu and one of its sub-panels, or opens a modal panel behind the
 * dimmed background while the main control buttons are hidden. Gold, gem and shard totals always
 * come from GameDataManager's saved game, and RefreshGold, RefreshGem and RefreshShard copy them
 * into the labels after every change. Tutorials work by attaching callbacks to steps of shared
 * conversation lists, and the show methods advance the dialog when its current step tag matches
 * the action the player just took. Reward-video and in-app-purchase results come back through
 * callbacks that credit the saved game, refresh the UI and, for purchases, save.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Heyzap;

public class PartyScreen : GameScreen, PurchaseManager.PurchaseListener
{
	public static int CURRENT_SELECTED_PARY_SLOT_INDEX = 0;
	/// <summary>
	/// Dim overlay behind modal panels; whether its GameObject is active is what IsPanelOpen
	/// reports, so it also gates opening further modal panels.
	/// </summary>
	public Image blackBackground;
	public HeroDetailPanel heroDetailPanel;
	public Button startButton;
	public Button goButton;
	public Text goldText;
	public Text gemText;
	public Text shardText;
	/// <summary>
	/// Shine on the share button, switched off by UpdateShareButtonEffect once the sharing reward
	/// has been received.
	/// </summary>
	public _2dxFX_Shiny_Reflect shareButtonShinyEffect;
	public GridLayoutGroup partySlotLayout;
	public Sprite normalButtonSprite;
	public Sprite greenButtonSprite;
	public Button settingButton;
	public Button rateButton;
	public Button shareButton;
	public Button refreshButton;
	public Button heroButton;
	public Button upgradePartyButton;
	public Button upgradeMasteryButton;
	public Button equipmentButton;
	public Hand hand;
	public ConversationDialog conversationDialog;
	public MerchantMenuPanel merchantMenuPanel;
	public EquipmentShopPanel equipmentShopPanel;
	public HirePanel hirePanel;
	public HireAllPanel hireAllPanel;
	public GameObject hireAllButton;
	public UpgradePanel partyUpgradePanel;
	public UpgradePanel masteryUpgradePanel;
	public PartyUpgradePanel _partyUpgradePanel;
	public ArtifactPanel artifactPanel;
	public PromptPlayPanel promptPlayPanel;
	public OfflineGoldPanel offlineGoldPanel;
	public GoldFactoryPanel goldFactoryPanel;
	public ReloadDialog reloadDialog;
	public FinishLearningSkillPanel finishLearningSkillPanel;
	public InventoryPanel inventoryPanel;
	public ConfirmNextUniversePanel confirmNextUniversePanel;
	public SettingPanel settingPanel;
	public CreditsPanel creditsPanel;
	public GemShopPanel gemShopPanel;
	public RatePanel ratePanel;
	public IntervalRatePanel intervalRatePanel;
	public FreeBuffPanel freeBuffPanel;
	public FanpagePanel fanpagePanel;
	public SpecialShopPanel specialShopPanel;
	public ConvertGoldToGemPanel convertGoldToGemPanel;
	public ShardFactoryPanel shardFactoryPanel;

	private Hero currentSelectedHero;
	/// <summary>
	/// Tween handle that StopUpdateLearningSkillTime kills; it is null until something assigns it.
	/// </summary>
	private Sequence updateLearningSkillSequence;

	/// <summary>
	/// Order matters here: the panels are initialised before RefreshNumber and UpdateTutorial use
	/// them, and the tutorial flag is computed before BuildCastle because the castle is built
	/// differently when a tutorial is running.
	/// </summary>
	protected override void Start ()
	{
		Camera.main.transform.position = new Vector3(0, 0, -10);
		PurchaseManager.Instance.SetPurchaseListener(this);
		MusicManager.Instance.SetTrack (GameContants.BGMNames.BGM_HOME.Value);
		MusicManager.Instance.FadeIn (1.5f);
		// The reload count in the saved game starts again from zero every time this screen starts.
		GameDataManager.Instance.GetNewSavedGame().ResetReloadCount();
		UpdateShareButtonEffect();

		heroDetailPanel.Init();
		equipmentShopPanel.Init();
		promptPlayPanel.Init();
		artifactPanel.Init();

		RefreshNumber();
		bool isShowingTutorial = UpdateTutorial();
		GameManager.Instance.GetCastle().BuildCastle(isShowingTutorial);
		// This shows the hire-all button when its conditions hold, but in the tutorial branch
		// below SetEnableMainControlButton(false) hides it again.
		SetEnableHireAllButton(true);
		if (!isShowingTutorial)
		{
			// The rate dialog is only considered when no tutorial is running, and
			// UpdateIntervalRateDialog also backs off while the offline gold panel is up.
			UpdateIntervalRateDialog();
		} 
		else
		{
			SetEnableMainControlButton(false);
		}
	}

	/// <summary>
	/// True from ShowBlackBackground until the fade started by HideBlackBackground finishes, so for
	/// the length of the fade-out the modal open methods still refuse to open anything.
	/// </summary>
	public bool IsPanelOpen()
	{
		return blackBackground.gameObject.activeSelf;
	}

	/// <summary>
	/// On resume the offline gold is counted and offered, then the pause time is reset. On pause only the reset runs.
	/// In both cases ResetLastPauseTime is the last call.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame ();
		if (pauseStatus) 
		{
			print("Application Paused");
		}
		else 
		{
			print("Application Resume");

			UpdateOfflineGold ();
		}
		savedGame.ResetLastPauseTime ();
	}

	public void ShowGoldFactoryPanel()
	{
		merchantMenuPanel.Hide ();
		goldFactoryPanel.Show ();
	}

	public void CloseGoldFactoryPanel()
	{
		merchantMenuPanel.Show ();
		goldFactoryPanel.Hide ();
	}

	public void TakeGoldFromFactory(bool isDouble)
	{
		// The factory total is read from the panel at the moment of collection, before the factory
		// timer is reset below.
		long gold = goldFactoryPanel.GetTotalGold ();
		if (isDouble) 
		{
			// A doubled collection adds the amount to itself, so 150 gold from the factory becomes
			// 300.
			gold += gold;
		}
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame ();
		// The timer is reset before the gold is credited, and the label is refreshed after, so it
		// shows the new total.
		savedGame.ResetGoldFactoryTime();
		savedGame.ModifyGold(gold);
		RefreshGold ();
		SoundManager.Instance.Play ("sell_buy_item");
		CloseGoldFactoryPanel ();
	}

	/// <summary>
	/// Only the two incentivized result states credit anything: a completed video pays double, an
	/// incomplete one pays the normal amount, and any other state leaves the factory untouched.
	/// </summary>
	public void WatchVideoForGoldFactory()
	{
		MonetizationManager.Instance.ShowRewardVideo(delegate(string adState, string adTag) {
			if (adState.Equals("incentivized_result_complete"))
			{
				TakeGoldFromFactory(true);
			} 
			else if (adState.Equals("incentivized_result_incomplete")) 
			{
				TakeGoldFromFactory(false);
			}
		});
	}

	//-----------------------
	// Convert Gold to Gem
	//-----------------------
	public void ShowConvertGoldToGemPanel()
	{
		merchantMenuPanel.Hide ();
		convertGoldToGemPanel.Show ();
	}
	public void CloseConvertGoldToGemPanel()
	{
		merchantMenuPanel.Show ();
		convertGoldToGemPanel.Hide ();
	}

	//--------------------
	// Shard Factory
	//--------------------
	public void ShowShardFactoryPanel()
	{
		merchantMenuPanel.Hide ();
		shardFactoryPanel.Show ();
	}
	public void CloseShardFactoryPanel()
	{
		merchantMenuPanel.Show ();
		shardFactoryPanel.Hide ();
	}

	public bool UpdateOfflineGold()
	{
		// The pause time must be updated before GetOfflineGold so that the offline amount covers
		// time up to now.
		GameDataManager.Instance.GetNewSavedGame ().UpdateLastPauseTime ();
		var gold = GameDataManager.Instance.GetNewSavedGame().GetOfflineGold();
		// With no offline gold nothing is scheduled and false is returned, so the caller knows no
		// panel will appear.
		if (gold > 0)
		{
			var sequence = DOTween.Sequence();
			// Dimming, disabling the controls and showing the panel all run together in one
			// delayed callback, 0.35 seconds later, instead of immediately.
			sequence.AppendCallback(delegate 
				{
					ShowBlackBackground();
					SetEnableMainControlButton(false);
					offlineGoldPanel.Show(gold);
				});
			sequence.SetDelay(0.35f);
			sequence.Play();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same result handling as the factory video: complete pays double, incomplete pays single, and
	/// other states do nothing, which leaves the offline panel open.
	/// </summary>
	public void WatchVideoForOfflineGold()
	{
		MonetizationManager.Instance.ShowRewardVideo(delegate(string adState, string adTag) {
			if (adState.Equals("incentivized_result_complete"))
			{
				CloseOfflineGoldPanel(true);
			} 
			else if (adState.Equals("incentivized_result_incomplete")) 
			{
				CloseOfflineGoldPanel(false);
			}
		});
	}

	public void CloseOfflineGoldPanel(bool isDouble)
	{
		HideBlackBackground();
		SetEnableMainControlButton(true);
		offlineGoldPanel.Hide ();

		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame ();
		// The amount is read again from the saved game rather than from the panel, and it is
		// cleared only after crediting below, so the order of these calls decides whether the gold
		// is paid.
		long offlineGold = savedGame.GetOfflineGold ();
		long offlineMin = savedGame.GetOfflineMin();
		if (isDouble) 
		{
			// Analytics always receives the undoubled amount together with a flag saying whether
			// it was doubled.
			AnalyticHelper.TrackShowOfflineGold(offlineGold, offlineMin, true);
			offlineGold += offlineGold;
		}
		else
		{
			AnalyticHelper.TrackShowOfflineGold(offlineGold, offlineMin, false);
		}
		savedGame.ModifyGold (offlineGold);
		RefreshGold ();
		GameDataManager.Instance.GetNewSavedGame ().ResetOfflineGold ();
		SoundManager.Instance.Play ("sell_buy_item");
	}

	/// <summary>
	/// Returns true when a tutorial conversation was started. The upgrade-hero tutorial runs only
	/// after the merchant tutorial and the first fight are both finished, and only if it is not
	/// itself finished.
	/// </summary>
	private bool UpdateTutorial()
	{
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame ();
		if (!savedGame.IsTutorialFinish(GameContants.Tutorial.MerchantMeetsKnight.Value)) 
		{
			UpdateMerchantMeetsKnighTutorial();
			return true;
		} 
		else if (!savedGame.IsTutorialFinish (GameContants.Tutorial.UpgradeHero.Value) && savedGame.IsTutorialFinish (GameContants.Tutorial.FirstFight.Value)) 
		{
			UpdateUpgradeHeroTutorial();
			return true;
		} 
		return false;
	}

	private void UpdateMerchantMeetsKnighTutorial()
	{
		// Callbacks are attached to fixed step indices of a conversation list held by
		// GameDataManager, so they stay on those entries for as long as the list exists.
		conversationDialog.SetEnableSkipButton(true);
		int tutorialIndex = GameContants.GetTutorialIndex (GameContants.Tutorial.MerchantMeetsKnight.Value);
		ConversationList conversationList = GameDataManager.Instance.conversationLists[tutorialIndex];
		conversationList.GetConversationData (4).SetCallback (delegate 
			{
				GameManager.Instance.GetCastle().GenerateHeroPosition(true);
			});
		conversationList.GetConversationData (20).SetCallback (ShowHandOnKnight);
		conversationList.GetConversationData(24).SetCallback(delegate 
			{
				ShowHandOnHirePanel();
				hirePanel.SetEnableHireButton(true);
				conversationDialog.SetActiveBackground(false);
			});
		conversationList.GetConversationData (26).SetCallback (delegate 
			{
				ShowHandOnPortal ();
			});
		// Closing at the natural end marks the tutorial finished and restores the main controls,
		// but leaves the prompt-play close button disabled.
		conversationDialog.SetCloseButtonAction (delegate 
			{
				 promptPlayPanel.SetEnableCloseButton(false);
				hirePanel.SetEnableHireButton(false);
				SetEnableMainControlButton(true);
				GameDataManager.Instance.GetNewSavedGame().FinishTutorial(GameContants.Tutorial.MerchantMeetsKnight.Value);
			});
		// Skipping must rebuild everything the later steps would have set up: hero positions, the
		// hand, and the hire and prompt close buttons. Otherwise the screen is left half locked.
		conversationDialog.SetSkipButtonAction (delegate 
			{
				HideHand();
				GameManager.Instance.GetCastle().GenerateHeroPosition(true);
				promptPlayPanel.SetEnableCloseButton(true);
				hirePanel.SetEnableHireButton(true);
				hirePanel.SetEnableCloseButton(true);
				SetEnableMainControlButton(true);
				GameDataManager.Instance.GetNewSavedGame().FinishTutorial(GameContants.Tutorial.MerchantMeetsKnight.Value);
			});
		conversationDialog.ShowConversation (conversationList);
		// Hiring stays blocked until the step with the hire callback turns it back on.
		hirePanel.SetEnableHireButton(false);
	}

	private void UpdateUpgradeHeroTutorial()
	{
		// Grants 20 gold through ModifyGold, the same call used to credit rewards, when the player
		// has less than 20, and refreshes the labels before the tutorial starts.
		if (GameDataManager.Instance.GetNewSavedGame().GetGold() < 20)
		{
			GameDataManager.Instance.GetNewSavedGame().ModifyGold(20);
			RefreshNumber();
		}
		settingButton.gameObject.SetActive(false);
		conversationDialog.SetEnableSkipButton(true);
		int tutorialIndex = GameContants.GetTutorialIndex (GameContants.Tutorial.UpgradeHero.Value);
		ConversationList conversationList = GameDataManager.Instance.conversationLists [tutorialIndex];
		conversationList.GetConversationData (1).SetCallback (delegate {
			GameManager.Instance.GetCastle().GenerateHeroPosition(true);
		});
		conversationList.GetConversationData (7).SetCallback (ShowHandOnMerchant);
		conversationList.GetConversationData (8).SetCallback (ShowHandOnUpgradeHeroButton);
		// At this step the dialog is hidden and the hand points at the skill tree button. The hero
		// detail panel then calls back to hide the hand, bring the dialog back and let it advance.
		conversationList.GetConversationData (12).SetCallback (delegate 
		{
			conversationDialog.gameObject.SetActive(false);
			ShowHandOnSkillTreeButton();
			heroDetailPanel.SetSkillTreeTutorialCallback(delegate 
			{
				HideHand();
				conversationDialog.gameObject.SetActive(true);
				conversationDialog.EnableNextButton();
			});
		});

		// Both the close and the skip actions mark the tutorial finished and unlock the merchant
		// sub-buttons and the hero panel controls that ShowMerchantPanel and ShowHeroListPanel
		// locked during the tutorial.
		conversationDialog.SetCloseButtonAction (delegate 
		{
			GameDataManager.Instance.GetNewSavedGame().FinishTutorial(GameContants.Tutorial.UpgradeHero.Value);
			upgradePartyButton.interactable = true;
			upgradeMasteryButton.interactable = true;
			equipmentButton.interactable = true;
			settingButton.gameObject.SetActive(false);
			merchantMenuPanel.SetEnabledCloseButton(true);
			heroDetailPanel.SetEnabledCloseButton(true);
			heroDetailPanel.SetEnabledScrollRect(true);
			heroDetailPanel.SetEnabledSkillButtons(true);
		});

		conversationDialog.SetSkipButtonAction (delegate 
		{
			GameDataManager.Instance.GetNewSavedGame().FinishTutorial(GameContants.Tutorial.UpgradeHero.Value);
			GameManager.Instance.GetCastle().GenerateHeroPosition(true);
			SetEnableMainControlButton(true);
			upgradePartyButton.interactable = true;
			upgradeMasteryButton.interactable = true;
			equipmentButton.interactable = true;
			merchantMenuPanel.SetEnabledCloseButton(true);
			heroDetailPanel.SetEnabledCloseButton(true);
			heroDetailPanel.SetEnabledScrollRect(true);
			heroDetailPanel.SetEnabledSkillButtons(true);
		});
		conversationDialog.ShowConversation (conversationList);
	}

	private void ShowHandOnKnight()
	{
		Hero knight = GameManager.Instance.GetCastle ().GetKnight ();
		// The hand follows a world-space transform with a small offset. ShowRectTransform is used
		// for UI elements.
		hand.ShowWordTransform (knight.transform, new Vector3 (0.5f, -0.2f, 0.0f));
	}

	private void ShowHandOnHirePanel()
	{
		hand.ShowRectTransform (hirePanel.hireButton.transform, new Vector3 (-2.0f, 0.0f, 0.0f));
	}

	private void ShowHandOnPortal()
	{
		WarpGate warpGate = GameManager.Instance.GetCastle ().GetWarpGate ();
		hand.ShowWordTransform (warpGate.transform, new Vector3 (0.5f, -0.2f, 0.0f));
	}

	private void ShowHandOnMerchant()
	{
		Merchant merchant = GameManager.Instance.GetCastle ().GetMerchant();
		hand.ShowWordTransform (merchant.transform, new Vector3 (0.5f, -0.2f, 0.0f));
	}

	private void ShowHandOnUpgradeHeroButton()
	{
		hand.ShowRectTransform (heroButton.transform, new Vector3 (5.0f, -30.0f, 0.0f));
	}

	private void ShowHandOnLevelUpButton()
	{
		RectTransform levelUpTransform = heroDetailPanel.GetUpgradeButtonTransform ();
		hand.ShowRectTransform (levelUpTransform, new Vector3 (45.0f, 5.0f, 0.0f));
	}

	private void ShowHandOnSkillTreeButton()
	{
		RectTransform skillTreeTransform = heroDetailPanel.GetSkillTreeButtonTransform ();
		hand.ShowRectTransform (skillTreeTransform, new Vector3 (45.0f, 5.0f, 0.0f));
	}

	private void HideHand()
	{
		hand.Hide();
	}

	private void StopUpdateLearningSkillTime()
	{
		// Kill(false) stops the tween without jumping it to its end state, and the null check
		// makes calling this before any sequence exists harmless.
		if (this.updateLearningSkillSequence != null)
		{
			this.updateLearningSkillSequence.Kill(false);
		}
	}

	/// <summary>
	/// Besides updating the labels, this advances the tutorial whenever it is called while the
	/// dialog sits on the TapHire step, so a change to the numbers is what moves the conversation
	/// past that step.
	/// </summary>
	public void RefreshNumber()
	{
		UpdateRefreshButton ();
		RefreshGold ();
		RefreshGem ();
		RefreshShard ();
		if (conversationDialog.IsShowing() 
			&& conversationDialog.GetCurrentConversationTag().Equals(GameContants.TutorialEvent.TapHire.Value))
		{
			HideHand();
			conversationDialog.EnableNextButton();
			conversationDialog.NextConversation();
		}
	}

	private void UpdateRefreshButton()
	{
		// The refresh button is visible exactly when the reload upgrade level is above zero.
		bool isUnlockReloadHeroButton = GameDataManager.Instance.GetNewSavedGame().GetUpgradeLevel(GameContants.PartyUpgrade.ReloadButtonUpgrade.Value) > 0;
		refreshButton.gameObject.SetActive(isUnlockReloadHeroButton);
	}

	//-----------------------
	// HERO LIST PANEL
	//-----------------------
	public void ShowHeroListPanel()
	{
		// The detail panel and touch blocking are set up only if the panel is not already active,
		// so calling this twice does not show it again.
		if (!heroDetailPanel.gameObject.activeSelf)
		{
			GameManager.Instance.GetCastle().SetEnableTouchHero(false);
			heroDetailPanel.Show();
			merchantMenuPanel.Hide();
		}
		// When the tutorial is waiting for this tap, the panel's close button, scroll and skill
		// buttons are locked and the conversation moves on.
		if (conversationDialog.IsShowing() 
			&& conversationDialog.GetCurrentConversationTag().Equals(GameContants.TutorialEvent.TapUpgradeHero.Value))
		{
			heroDetailPanel.SetEnabledCloseButton(false);
			heroDetailPanel.SetEnabledScrollRect(false);
			heroDetailPanel.SetEnabledSkillButtons(false);
			conversationDialog.SetActiveBackground(true);
			conversationDialog.NextConversation();
			HideHand();
		}
	}

	public void CloseHeroListPanel()
	{
		heroDetailPanel.Hide();
		merchantMenuPanel.Show();
	}
	//-----------------------

	public void StartGameButton ()
	{
		GameManager.Instance.StartGameplayLoadingScreen ();
	}

	public void ShowBlackBackground()
	{
		blackBackground.gameObject.SetActive (true);
		// The overlay is activated first so the fade to 0.8 alpha is visible, using the same
		// duration as the panel move-up.
		blackBackground.DOFade (0.8f, GameContants.Values.PANEL_MOVE_UP_TIME);
	}

	public void HideBlackBackground()
	{
		// The overlay is deactivated only when the fade completes, which is why IsPanelOpen stays
		// true during the fade-out.
		blackBackground.DOFade (0f, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete (delegate 
		{
			blackBackground.gameObject.SetActive (false);
		});
	}

	/// <summary>
	/// Share, rate, settings and hire-all are always toggled together. Hire-all still has its own
	/// conditions when enabling.
	/// </summary>
	public void SetEnableMainControlButton(bool enable)
	{
		shareButton.gameObject.SetActive (enable);
		rateButton.gameObject.SetActive (enable);
		settingButton.gameObject.SetActive (enable);
		SetEnableHireAllButton (enable);
	}

	//-----------------------
	// SETTING PANEL
	//-----------------------
	public void ShowSettingPanel()
	{
		ShowBlackBackground ();
		SetEnableMainControlButton (false);
		settingPanel.Show ();
	}

	public void CloseSettingPanel()
	{
		HideBlackBackground ();
		SetEnableMainControlButton (true);
		settingPanel.Hide ();
	}

	public void ShowCreditPanel()
	{
		settingPanel.Hide ();
		creditsPanel.Show ();
	}

	public void CloseCreditPanel()
	{
		creditsPanel.Hide ();
		settingPanel.Show ();
	}

	//-----------------------
	// GEM shop panel
	//-----------------------
	public void ShowGemShopPanle()
	{
		gemShopPanel.Show ();
		MonetizationManager.Instance.HideAdmobBanner ();
	}

	public void CloseGemShopPanel()
	{
		gemShopPanel.Hide ();
		MonetizationManager.Instance.ShowAdmobBanner ();
	}
	//-----------------------

	//-----------------------
	// FANPAGE PANEL
	//-----------------------
	public void ShowFanpagePanel()
	{
		SetEnableMainControlButton (false);
		ShowBlackBackground ();
		fanpagePanel.Show ();
	}

	public void CloseFanpagePanel()
	{
		SetEnableMainControlButton (true);
		HideBlackBackground ();
		fanpagePanel.Hide ();
	}
	//-----------------------

	public void ShowRatePanel()
	{
		ratePanel.Show ();
		settingPanel.Hide ();
	}

	//-----------------------
	// OFFLINE RATE DIALOG
	//-----------------------
	public void CloseRatePanel()
	{
		ratePanel.Hide ();
		settingPanel.Show ();
	}

	private void UpdateIntervalRateDialog()
	{
		// Returns early while the offline gold panel is active, so the two dialogs are never
		// opened at the same time on start.
		if (offlineGoldPanel.gameObject.activeSelf)
		{
			return;
		}
		if (intervalRatePanel.ShouldShow ()) 
		{
			ShowIntervalRateDialog ();
		}
	}
	public void ShowIntervalRateDialog()
	{
		SetEnableMainControlButton (false);
		ShowBlackBackground ();
		intervalRatePanel.Show ();
	}

	public void CloseIntervalRateDialog()
	{
		SetEnableMainControlButton (true);
		HideBlackBackground ();
		intervalRatePanel.Hide ();
	}

	//-----------------------
	// FREE BUFF DIALOG
	//-----------------------
	public void ShowFreeBuffPanel ()
	{
		merchantMenuPanel.Hide();
		freeBuffPanel.Show ();
	}
	public void CloseFreeBuffPanel()
	{
		merchantMenuPanel.Show();
		freeBuffPanel.Hide();
	}

	/// <summary>
	/// A completed video gives the buff and closes the panel, and an incomplete one only closes it.
	/// The other free-buff handlers below keep the panel open on completion and refresh it instead.
	/// </summary>
	public void WatchVideoForFreeBuff()
	{
		MonetizationManager.Instance.ShowRewardVideo(delegate(string adState, string adTag) {
			if (adState.Equals("incentivized_result_complete"))
			{
				NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
				savedGame.GiveFreeBuff ();
				AnalyticHelper.TrackWatchFreeBuff (savedGame.maxReachedFloor);
				GameManager.Instance.GetCastle().RefreshFreeBuff();
				CloseFreeBuffPanel();
			} 
			else if (adState.Equals("incentivized_result_incomplete")) 
			{
				CloseFreeBuffPanel();
			}
		});
	}

	public void WatchVideoForFreeAutoRestartBuff()
	{
		MonetizationManager.Instance.ShowRewardVideo(delegate(string adState, string adTag) {
			if (adState.Equals("incentivized_result_complete"))
			{
				NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
				savedGame.GiveFreeAutoRestartBuff ();
				freeBuffPanel.RefreshFreeBuff();
				AnalyticHelper.TrackWatchFreeBuff (savedGame.maxReachedFloor);
				GameManager.Instance.GetCastle().RefreshFreeBuff();
			} 
			else if (adState.Equals("incentivized_result_incomplete")) 
			{
				CloseFreeBuffPanel();
			}
		});
	}

	public void WatchVideoForFreeExpBuff()
	{
		MonetizationManager.Instance.ShowRewardVideo(delegate(string adState, string adTag) {
			if (adState.Equals("incentivized_result_complete"))
			{
				NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
				savedGame.GiveFreeExpBuff ();
				freeBuffPanel.RefreshFreeBuff();
				AnalyticHelper.TrackWatchFreeBuff (savedGame.maxReachedFloor);
				GameManager.Instance.GetCastle().RefreshFreeBuff();
			} 
			else if (adState.Equals("incentivized_result_incomplete")) 
			{
				CloseFreeBuffPanel();
			}
		});
	}

	public void WatchVideoForFreeGoldBuff()
	{
		MonetizationManager.Instance.ShowRewardVideo(delegate(string adState, string adTag) {
			if (adState.Equals("incentivized_result_complete"))
			{
				NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
				savedGame.GiveFreeGoldBuff ();
				freeBuffPanel.RefreshFreeBuff();
				AnalyticHelper.TrackWatchFreeBuff (savedGame.maxReachedFloor);
				GameManager.Instance.GetCastle().RefreshFreeBuff();
			} 
			else if (adState.Equals("incentivized_result_incomplete")) 
			{
				CloseFreeBuffPanel();
			}
		});
	}

	public void WatchVideoForFreeGameSpeedBuff()
	{
		MonetizationManager.Instance.ShowRewardVideo(delegate(string adState, string adTag) {
			if (adState.Equals("incentivized_result_complete"))
			{
				NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
				savedGame.GiveFreeGameSpeedBuff ();
				freeBuffPanel.RefreshFreeBuff();
				AnalyticHelper.TrackWatchFreeBuff (savedGame.maxReachedFloor);
				GameManager.Instance.GetCastle().RefreshFreeBuff();
			} 
			else if (adState.Equals("incentivized_result_incomplete")) 
			{
				CloseFreeBuffPanel();
			}
		});
	}

	//-----------------------
	// MERCHANT PANEL
	//-----------------------
	public void ShowMerchantPanel()
	{
		// Ignored while any modal panel or its fade-out is active.
		if (IsPanelOpen())
		{
			return;
		}
		SetEnableMainControlButton (false);
		Debug.Log ("open merchant menu");
		ShowBlackBackground ();
		merchantMenuPanel.Show ();
		// During the TapMerchant step the close button and the three merchant sub-buttons are
		// locked, and the dialog is hidden and then brought back and advanced 0.7 seconds later,
		// after the menu has appeared.
		if (conversationDialog.IsShowing() 
			&& conversationDialog.GetCurrentConversationTag().Equals(GameContants.TutorialEvent.TapMerchant.Value))
		{
			merchantMenuPanel.SetEnabledCloseButton(false);
			upgradePartyButton.interactable = false;
			upgradeMasteryButton.interactable = false;
			equipmentButton.interactable = false;
			HideHand();
			conversationDialog.gameObject.SetActive(false);
			
			var sequence = DOTween.Sequence();
			sequence.AppendCallback(delegate 
				{
					conversationDialog.gameObject.SetActive(true);
					conversationDialog.NextConversation();		
				});
			sequence.SetDelay(0.7f);
			sequence.Play();
		}
		
	}

	public void CloseMerchantPanel()
	{
		HideBlackBackground ();
		merchantMenuPanel.Hide ();
		SetEnableMainControlButton (true);
		// SetEnableMainControlButton(true) already calls SetEnableHireAllButton(true) internally.
		SetEnableHireAllButton (true);
	}

	//-----------------------
	// EQUIPMENT SHOP PANEL
	//-----------------------
	public void ShowEquipmentShopPanel()
	{
		merchantMenuPanel.Hide ();
		equipmentShopPanel.Show ();		
	}
	
	public void CloseEquipmentShopPanel()
	{
		merchantMenuPanel.Show ();
		equipmentShopPanel.Hide (false);
	}
	//-----------------------
	//HIRE HERO PANEL
	//-----------------------

	public void ShowHirePanel(Hero hero)
	{
		// Ignored while a modal panel is open or still fading out.
		if (IsPanelOpen())
		{
			return;
		}
		SetEnableMainControlButton (false);
		ShowBlackBackground ();
		// While a conversation is showing, the hire panel opens only at the TapKnight step, with
		// hire and close locked. At any other step the background is still dimmed but no panel
		// appears.
		if (conversationDialog.IsShowing())
		{
			if (conversationDialog.GetCurrentConversationTag().Equals(GameContants.TutorialEvent.TapKnight.Value))
			{
				hirePanel.Show (hero);
				hirePanel.SetEnableHireButton(false);
				hirePanel.SetEnableCloseButton(false);
				HideHand(); 
				conversationDialog.SetActiveBackground(true);
				conversationDialog.EnableNextButton();
				conversationDialog.NextConversation();
			}
		}
		else
		{
			Debug.Log ("show hire dialog");
			hirePanel.Show (hero);
		}
	}

	public void CloseHirePanel()
	{
		SetEnableMainControlButton (true);
		HideBlackBackground ();
		hirePanel.Hide ();
		MonetizationManager.Instance.HideAdmobBanner ();
	}

	public void SetEnableHireAllButton(bool enable)
	{
		// Shown only when enable is true, hire-all is unlocked, and the castle holds more than one
		// hero. With a single hero it stays hidden even when unlocked.
		bool isUnlockHireAll = GameDataManager.Instance.GetNewSavedGame ().IsPartyUpgradeUnlocked (GameContants.PartyUpgrade.HireAll.Value);
		int numberOfHeroInParty = GameManager.Instance.GetCastle().GetAllHeroes().Count;
		hireAllButton.SetActive (enable && isUnlockHireAll && numberOfHeroInParty > 1);
	}

	//-----------------------
	//HIRE ALL PANEL
	//-----------------------
	public void ShowHireAllPanel()
	{
		SetEnableMainControlButton (false);
		ShowBlackBackground ();
		// Hidden explicitly after SetEnableMainControlButton(false), and CloseHireAllPanel
		// recomputes its visibility afterwards.
		hireAllButton.SetActive (false);
		hireAllPanel.Show ();
	}
	public void CloseHireAllPanel()
	{
		SetEnableMainControlButton (true);
		HideBlackBackground ();
		hireAllPanel.Hide ();
		SetEnableHireAllButton (true);
	}

	//-----------------------
	//RESOURCE UI
	//-----------------------

	public void RefreshGold()
	{
		long gold = GameDataManager.Instance.GetNewSavedGame().GetGold();
		// GameContants.NumberToString formats all three resource labels.
		goldText.text = GameContants.NumberToString (gold);
	}

	public void RefreshGem()
	{
		long gem = GameDataManager.Instance.GetNewSavedGame().GetGem();
		gemText.text = GameContants.NumberToString (gem);
	}

	public void RefreshShard()
	{
		long shard = GameDataManager.Instance.GetNewSavedGame().GetShard();
		shardText.text = GameContants.NumberToString (shard);
	}
	//-----------------------
	//RELOAD DIALOG
	//-----------------------

	public void ShowReloadPanel()
	{
		SetEnableMainControlButton (false);
		ShowBlackBackground ();
		reloadDialog.Show ();
		MonetizationManager.Instance.ShowAdmobBanner ();
	}

	public void CloseReloadPanel()
	{
		SetEnableMainControlButton (true);
		HideBlackBackground ();
		reloadDialog.Hide ();
		MonetizationManager.Instance.HideAdmobBanner ();
	}

	//-----------------------
	//GO BUTTON
	//-----------------------

	public void ShowGoButton()
	{
		goButton.gameObject.SetActive (true);
	}

	//-----------------------
	//PROMPT PLAY PANEL
	//-----------------------

	public void OpenPromptPlayPanel()
	{
		// Like the other modal openers, does nothing while the overlay is active. During a
		// conversation it opens only at the TapPortal step, with the close button locked.
		if (IsPanelOpen())
		{
			return;
		}
		SetEnableMainControlButton (false);
		ShowBlackBackground ();
		if (conversationDialog.IsShowing()) 
		{
			if (conversationDialog.GetCurrentConversationTag ().Equals (GameContants.TutorialEvent.TapPortal.Value))
			{
				HideHand ();
				conversationDialog.SetActiveBackground (true);
				conversationDialog.EnableNextButton ();
				conversationDialog.NextConversation ();
				promptPlayPanel.Show ();
				promptPlayPanel.SetEnableCloseButton (false);
			}
		} 
		else 
		{
			promptPlayPanel.Show();
		}
	}

	public void ClosePromptPlayPanel()
	{
		HideBlackBackground ();
		SetEnableMainControlButton (true);
		promptPlayPanel.Hide (false);
	}

	public void ShowPromptHeroPanel(int index)
	{
		// Hide(true) hides the prompt panel in a different way than ClosePromptPlayPanel's
		// Hide(false) before the hero sub-panel opens, and ClosePromptHeroPanel shows it again.
		promptPlayPanel.Hide (true);
		promptPlayPanel.ShowPromptHeroPanel (index);
	}

	public void ClosePromptHeroPanel()
	{
		promptPlayPanel.promptHeroPanel.Hide ();
		promptPlayPanel.Show();
	}

	//-----------------------
	//INVENTORY PANEL
	//-----------------------

	public void ShowInventoryPanel()
	{
	}

	//-------------------------
	//PARTY UPRADE 
	//-------------------------

	public void ShowPartyUpgradePanel()
	{
		_partyUpgradePanel.Show ();
		merchantMenuPanel.Hide ();
	}

	public void _ClosePartyUpgradePanel()
	{
		_partyUpgradePanel.Hide ();
		merchantMenuPanel.Show ();
	}

	/// <summary>
	/// If the intro tutorial is finished the panel simply opens. Otherwise, while the
	/// gold-collecting tutorial is unfinished, gold below the minimum plays an unskippable
	/// conversation without opening the panel, and enough gold opens it with the skippable intro.
	/// If the intro is unfinished but the collecting tutorial is finished, nothing happens.
	/// </summary>
	public void OpenPartyUpgradePanel()
	{
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame ();
		if (!savedGame.IsTutorialFinish (GameContants.Tutorial.IntroducePartyUpgrade.Value)) 
		{
			if (!savedGame.IsTutorialFinish (GameContants.Tutorial.CollectMinGoldForUnlockPartyUpgrade.Value))
			{
				if (savedGame.GetGold() < GameContants.GetMinGoldForUnlockPartyUpgradeTutorial())
				{
					int tutorialIndex = GameContants.GetTutorialIndex (GameContants.Tutorial.CollectMinGoldForUnlockPartyUpgrade.Value);
					ConversationList conversationList = GameDataManager.Instance.conversationLists[tutorialIndex];
					conversationDialog.SetEnableSkipButton(false);
					conversationDialog.ShowConversation(conversationList);
					conversationDialog.SetActiveBackground(true);

					MonetizationManager.Instance.HideAdmobBanner();
				}
				else 
				{
					merchantMenuPanel.Hide ();
					_partyUpgradePanel.Show ();
					int tutorialIndex = GameContants.GetTutorialIndex (GameContants.Tutorial.IntroducePartyUpgrade.Value);
					ConversationList conversationList = GameDataManager.Instance.conversationLists[tutorialIndex];
					conversationDialog.SetEnableSkipButton(true);
					conversationDialog.ShowConversation(conversationList);
					conversationDialog.SetActiveBackground(true);
					// Closing and skipping both mark the two party-upgrade tutorials finished, so
					// the intro is not replayed either way.
					conversationDialog.SetCloseButtonAction(delegate 
						{
							savedGame.FinishTutorial (GameContants.Tutorial.CollectMinGoldForUnlockPartyUpgrade.Value);
							savedGame.FinishTutorial (GameContants.Tutorial.IntroducePartyUpgrade.Value);
						});
					conversationDialog.SetSkipButtonAction(delegate 
						{
							savedGame.FinishTutorial (GameContants.Tutorial.CollectMinGoldForUnlockPartyUpgrade.Value);
							savedGame.FinishTutorial (GameContants.Tutorial.IntroducePartyUpgrade.Value);
						});
				}
			}
		} 
		else 
		{
			merchantMenuPanel.Hide ();
			_partyUpgradePanel.Show ();
		}
	}

	public void ClosePartyUpgradePanel()
	{
		// This hides the UpgradePanel field partyUpgradePanel, whereas OpenPartyUpgradePanel shows
		// _partyUpgradePanel, which _ClosePartyUpgradePanel hides.
		partyUpgradePanel.Hide ();
		merchantMenuPanel.Show ();
	}

	public void OpenMasteryUpgradePanel()
	{
		masteryUpgradePanel.Show ();
	}

	public void CloseMasteryUpgradePanel()
	{
		masteryUpgradePanel.Hide ();
	}

	public void Gold()
	{
		GameDataManager.Instance.GetNewSavedGame ().ModifyGold (999999999);
		RefreshGold ();
	}

	public void Reset()
	{
		GameDataManager.Instance.Reset ();
	}

	//--------------------
	//ARTIFACT
	//--------------------
	public void OpenArtifactPanel()
	{
		merchantMenuPanel.Hide ();
		artifactPanel.Show ();
	}

	public void closeArtifactPanel()
	{
		merchantMenuPanel.Show ();
		artifactPanel.Hide();
	}

	public void TestArtifact()
	{
		// The artifact is dropped as gained only the first time the level-100 boss is marked
		// defeated. Later calls pass false to DropArtifact.
		bool gainArtifact = !GameDataManager.Instance.GetNewSavedGame().IsBossDefeated(GameContants.Boss.Level100.Value);
		if (gainArtifact)
		{
			GameDataManager.Instance.GetNewSavedGame().DefeatBoss(GameContants.Boss.Level100.Value);
		}
		int artifactLevel = GameContants.DropArtifact (GameContants.Boss.Level100.Value, gainArtifact);
	}

	//-----------------------
	// SHOW CONFIRM NEXT UNIVERSE PANEL
	//-----------------------
	public void ShowConfirmNextUniversePanel ()
	{
		confirmNextUniversePanel.Show();
		merchantMenuPanel.Hide ();
	}
	
	public void CloseConfirmNextUniversePanel()
	{
		confirmNextUniversePanel.Hide();
		merchantMenuPanel.Show();
	}

	public void ProceedToTheNextUniverse()
	{
		confirmNextUniversePanel.Hide ();
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		// The next universe number and the deepest floor reached are only sent to analytics here.
		// The loading screen call starts the transition.
		int nextUniverse = savedGame.currentUniverse + 1;
		int reachedFloor = savedGame.GetMaxReachFloor ();
		AnalyticHelper.TrackProceedToNextUniverse (nextUniverse, reachedFloor);
		GameManager.Instance.StartPartyLoadingScreenFromNextUniverse ();
	}

	public void ResetUniverse()
	{
		// Sets the universe back to 1 and saves immediately, so the change persists.
		GameDataManager.Instance.GetNewSavedGame ().currentUniverse = 1;
		GameDataManager.Instance.Save ();
	}

	//----------------
	// RATE US
	//----------------
	public void Rate()
	{
		MobileHelper.RateGame ();
	}

	public void Share()
	{
		MobileHelper.ShareGame ();
	}

	public void OpenFanpage()
	{
		MobileHelper.OpenFanpage ();
	}
	//-----------------------
	// Special Shop Panel
	//-----------------------
	public void ShowSpecialShopPanel()
	{
		MonetizationManager.Instance.HideAdmobBanner ();
		merchantMenuPanel.Hide ();
		specialShopPanel.Show ();
	}

	public void CloseSpecialShopPanel()
	{
		MonetizationManager.Instance.ShowAdmobBanner ();
		merchantMenuPanel.Show ();
		specialShopPanel.Hide ();
	}
	//-----------------------

	//-----------------------
	// SHARE AND RATE BUTTON BUFF EFFECT
	//-----------------------
	public void UpdateShareButtonEffect()
	{
		// 0 removes the shine once the sharing gold has been received, and 0.25 keeps it shining
		// to draw attention to the button.
		shareButtonShinyEffect.LightSize = GameDataManager.Instance.GetNewSavedGame ().HasReceivedFreeGoldFromSharing () ? 0.0f : 0.25f;
	}
	//-----------------------

	//-----------------------
	// TEST BOSS STATS
	//-----------------------
	public void TestBossStats()
	{
		int mode = 1;
		// Logs stats for floors 10, 20 and so on up to 100, using mode 1 for every floor.
		for (int i = 1; i <= 10; i++) 
		{
			int floor = i * 10;
			int monsterLevel = GameContants.GetMonsterLevelByDungeonFloor(floor);
			Stats stats = UnitStatsGenerator.GetStatsForMiniMeleeBoss(monsterLevel, mode);
			Debug.Log(string.Format("floor: {0}, level: {1}, hp: {2}, dmg {3} ~ {4}"
					, floor, monsterLevel, stats.health.Max, stats.minAttack.Max, stats.maxAttack.Max));
		}
	}
	//-----------------------

	//-----------------------
	// PURCHASE MANAGER RESULT LISTENER
	//-----------------------
	public void OnSuccess(UnityEngine.Purchasing.Product purchasedProduct)
	{
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame ();
		string itemId = purchasedProduct.definition.id;
		// The product is routed by the prefix of its id. Any other prefix credits nothing, but the
		// saved game is still saved at the end.
		if (itemId.StartsWith("unlock", StringComparison.Ordinal))
		{
			if (itemId.Equals(PurchaseManager.ProductId.PRODUCT_ID_UNLOCK_ALL_HEROES))
			{
				savedGame.UnlockAllHero();
				savedGame.AddBonusForUnlockAllHero();
				heroDetailPanel.UpdateHeroPanel();
				specialShopPanel.UpdateUnlockAllHeroes();
				SoundManager.Instance.Play("Fantasy_Epic_Power_Up_2");
			} 
			else if (itemId.Equals(PurchaseManager.ProductId.PRODUCT_ID_UNLOCK_ALL_PARTY_UPGRADES))
			{
				savedGame.MaxLevelAllPartyUpgrade();
				savedGame.AddBonusForMaxLevelAllPartyUpgrade();
				_partyUpgradePanel.UpdatePartyUpgradeItem();
				specialShopPanel.UpdateUnlockAllPartyUpgrades();
				SoundManager.Instance.Play("Fantasy_Game_Positive_Unlock_5");
			} 
			else if (itemId.Equals(PurchaseManager.ProductId.PRODUCT_ID_UNLOCK_REMOVE_ALL_AD))
			{
				savedGame.RemoveAd();
				savedGame.AddBonusForRemoveAd();
				specialShopPanel.UpdateRemoveAd();
				SoundManager.Instance.Play("Fantasy_Game_Positive_Unlock_5");
			} 
			else 
			{
				// Any other unlock product is treated as a single hero. Its code comes from the
				// product id, and it is unlocked only if not already owned, while the panel
				// refresh, tracking and sound still run for an owned hero.
				string heroCode = PurchaseManager.ProductId.GetKeyOfProductID(itemId);
				if (!savedGame.IsHeroUnlocked(heroCode)) 
				{
					savedGame.UnlockHero(heroCode);
				}
				heroDetailPanel.UpdateHeroPanel(heroCode);
				AnalyticHelper.TrackUnlockHero(heroCode, true);
				SoundManager.Instance.Play("Fantasy_Epic_Power_Up_2");
			}
			RefreshNumber();
		} 
		else if (itemId.StartsWith("gem_pack", StringComparison.Ordinal)) 
		{
			int gem = 0;
			// Suffixes are tested from the most specific: an id ending in super_large also ends in
			// large, so checking large first would pay LARGE_GEM for a super-large pack. An id
			// with no known suffix leaves gem at 0.
			if (itemId.EndsWith("super_large", StringComparison.Ordinal)) 
			{
				gem = GameContants.Values.SUPER_LARGE_GEM;
				// Super-large packs are tracked with the same large-gem analytics event.
				AnalyticHelper.TrackPurchaseLargeGem();
			}
			else if (itemId.EndsWith("large", StringComparison.Ordinal)) 
			{
				gem = GameContants.Values.LARGE_GEM;
				AnalyticHelper.TrackPurchaseLargeGem();
			}
			else if (itemId.EndsWith("medium", StringComparison.Ordinal)) 
			{
				gem = GameContants.Values.MEDIUM_GEM;
				AnalyticHelper.TrackPurchaseMediumGem();
			}
			else if (itemId.EndsWith("small", StringComparison.Ordinal))
			{
				gem = GameContants.Values.SMALL_GEM;
				AnalyticHelper.TrackPurchaseSmallGem();
			}
			else if (itemId.EndsWith("tiny", StringComparison.Ordinal))
			{
				gem = GameContants.Values.TINY_GEM;
				AnalyticHelper.TrackPurchaseTinyGem();
			}
			GameDataManager.Instance.GetNewSavedGame().ModifyGem(gem);
			RefreshGem();
			gemShopPanel.RefreshGem();
		} 
		else if (itemId.StartsWith("max_level", StringComparison.Ordinal))
		{
			string id = PurchaseManager.ProductId.GetKeyOfProductID(itemId);
			savedGame.MaxLevelPartyUpgrade (id);
			_partyUpgradePanel.UpdatePartyUpgradeItem();
			// The refresh button's visibility depends on the reload upgrade level, so it is
			// re-evaluated only when that upgrade is the one bought.
			if (itemId.Equals(PurchaseManager.ProductId.PRODUCT_ID_MAX_LEVEL_RELOAD_HERO)) 
			{
				UpdateRefreshButton ();
			}
			SoundManager.Instance.Play("Fantasy_Game_Positive_Unlock_5");
			AnalyticHelper.TrackUpgradePartyIAP(id);
		}
		// Saves after every successful purchase, whichever branch ran.
		GameDataManager.Instance.Save ();
	}

	public void OnFailure()
	{
	}
}
