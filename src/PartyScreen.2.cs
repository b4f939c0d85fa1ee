using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Heyzap;

public class PartyScreen : GameScreen, PurchaseManager.PurchaseListener {

	public static int CURRENT_SELECTED_PARY_SLOT_INDEX;

	public Image blackBackground;

	public HeroDetailPanel heroDetailPanel;

	public Button startButton;
	public Button goButton;
	public Text goldText;
	public Text gemText;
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

	private Hero currentSelectedHero;
	private Sequence updateLearningSkillSequence;

	protected override void Start () {
		PurchaseManager.Instance.SetPurchaseListener(this);

		MusicManager.Instance.SetTrack(GameContants.BGMNames.BGM_HOME.Value);
		MusicManager.Instance.FadeIn(1.5f);

		// init save data
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		savedGame.ResetReloadCount();

		// init panel
		heroDetailPanel.Init();
		equipmentShopPanel.Init();
		promptPlayPanel.Init();
		artifactPanel.Init();

		// update ui
		RefreshNumber();

		// tutorial
		bool isPlayTutorial = UpdateTutorial();

		// build castle
		GameManager.Instance.GetCastle().BuildCastle(isPlayTutorial);

		// hire all button
		SetEnableHireAllButton(true);

		if(isPlayTutorial) {
			SetEnableMainControlButton(false);
		}
		else {
			UpdateIntervalRateDialog();
		}
	}

	public bool IsPanelOpen() {
		return blackBackground.gameObject.activeSelf;
	}


	void OnApplicationPause(bool pauseStatus) {
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		if(pauseStatus) {
			print("Application Paused");
			// Application is paused
		}
		else {
			print("Application Resume");
			savedGame.UpdateLastPauseTime();
		}	
		savedGame.ResetLastPauseTime();
	}

	#region GoldFactory

	public void ShowGoldFactoryPanel() {
		merchantMenuPanel.Hide ();
		goldFactoryPanel.Show ();
	}

	public void CloseGoldFactoryPanel() {
		merchantMenuPanel.Show ();
		goldFactoryPanel.Hide ();
	}

	public void TakeGoldFromFactory(bool isDouble) {
		long goldAmount = goldFactoryPanel.GetTotalGold ();
		if(isDouble) {
			goldAmount += goldAmount;
		}

		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		savedGame.ResetGoldFactoryTime ();
		savedGame.ModifyGold (goldAmount);

		RefreshGold ();

		SoundManager.Instance.Play ("sell_buy_item");

		CloseGoldFactoryPanel ();
	}

	public void WatchVideoForGoldFactory() {
		MonetizationManager.Instance.ShowRewardVideo (new HZIncentivizedAd.AdDisplayListener (delegate(string adState, string adTag) {
			if (adState.Equals("incentivized_result_complete")) {
				TakeGoldFromFactory (true);
			} else if (adState.Equals ("incentivized_result_incomplete")) {
				TakeGoldFromFactory (false);
			}
		}));
	}

	#endregion

	#region OfflineGold

	public bool UpdateOfflineGold() {
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		savedGame.UpdateLastPauseTime();

		long offlineGold = savedGame.GetOfflineGold();
		if(offlineGold > 0) {
			Sequence seq = DOTween.Sequence();
			seq.AppendCallback(delegate {
				ShowBlackBackground();
				SetEnableMainControlButton(false);
				offlineGoldPanel.Show(offlineGold);
			});
			seq.SetDelay(0.35f);
			seq.Play();

			return true;
		}

		return false;
	}

	public void WatchVideoForOfflineGold() {
		MonetizationManager.Instance.ShowRewardVideo (new HZIncentivizedAd.AdDisplayListener (delegate(string adState, string adTag) {
			if (adState.Equals("incentivized_result_complete")) {
				CloseOfflineGoldPanel (true);
			} else if (adState.Equals ("incentivized_result_incomplete")) {
				CloseOfflineGoldPanel (false);
			}
		}));
	}

	public void CloseOfflineGoldPanel(bool isDouble) {
		
		HideBlackBackground();
		SetEnableMainControlButton(true);
		offlineGoldPanel.Hide();

		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		long totalOfflineGold = savedGame.GetOfflineGold();
		long totalOfflineMin = savedGame.GetOfflineMin();
		if(isDouble) {
			AnalyticHelper.TrackShowOfflineGold(totalOfflineGold, totalOfflineMin, true);
			totalOfflineGold += totalOfflineGold;
		}
		else {
			AnalyticHelper.TrackShowOfflineGold(totalOfflineGold, totalOfflineMin, false);
		}

		savedGame.ModifyGold(totalOfflineGold);
		RefreshGold();

		GameDataManager.Instance.GetNewSavedGame().ResetOfflineGold();

		SoundManager.Instance.Play("sell_buy_item");
	}

	#endregion

	#region Tutorial

	private bool UpdateTutorial() {
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		if(!savedGame.IsTutorialFinish(GameContants.Tutorial.MerchantMeetsKnight.Value)) {
			UpdateMerchantMeetsKnighTutorial();
			return true;
		}
		else if(!savedGame.IsTutorialFinish(GameContants.Tutorial.UpgradeHero.Value) && 
			savedGame.IsTutorialFinish(GameContants.Tutorial.FirstFight.Value)) {
			UpdateUpgradeHeroTutorial();
			return true;
		}

		return false;
	}

	private void UpdateMerchantMeetsKnighTutorial() {
		conversationDialog.SetEnableSkipButton (true);

		int index = GameContants.GetTutorialIndex (GameContants.Tutorial.MerchantMeetsKnight.Value);
		ConversationList conversationList = GameDataManager.Instance.conversationLists [index];
		conversationList.GetConversationData (4).SetCallback (delegate {
			GameManager.Instance.GetCastle().GenerateHeroPosition(true);
		});


		conversationList.GetConversationData (20).SetCallback (ShowHandOnKnight);

		conversationList.GetConversationData (24).SetCallback (delegate {
			ShowHandOnHirePanel();
			hirePanel.SetEnableHireButton(true);
			conversationDialog.SetActiveBackground(false);
		});


		conversationList.GetConversationData (26).SetCallback (delegate {
			ShowHandOnPortal ();
		});

		conversationDialog.SetCloseButtonAction (delegate {
			promptPlayPanel.SetEnableCloseButton(false);
			hirePanel.SetEnableHireButton(false);
			SetEnableMainControlButton(true);
			GameDataManager.Instance.GetNewSavedGame().FinishTutorial(GameContants.Tutorial.MerchantMeetsKnight.Value);
		});

		conversationDialog.SetSkipButtonAction (delegate {
			HideHand();
			GameManager.Instance.GetCastle().GenerateHeroPosition(true);
			promptPlayPanel.SetEnableCloseButton(true);
			hirePanel.SetEnableHireButton(true);
			hirePanel.SetEnableCloseButton(true);
			SetEnableMainControlButton(true);
			GameDataManager.Instance.GetNewSavedGame().FinishTutorial(GameContants.Tutorial.MerchantMeetsKnight.Value);
		});

		conversationDialog.ShowConversation (conversationList);

		hirePanel.SetEnableHireButton(false);
	}

	private void UpdateUpgradeHeroTutorial() {
		if (GameDataManager.Instance.GetNewSavedGame().GetGold () < 20) {
			GameDataManager.Instance.GetNewSavedGame ().ModifyGold (20);
			RefreshNumber ();
		}

		settingButton.gameObject.SetActive (false);
		conversationDialog.SetEnableSkipButton (true);

		int index = GameContants.GetTutorialIndex (GameContants.Tutorial.UpgradeHero.Value);
		ConversationList conversationList = GameDataManager.Instance.conversationLists [index];
		conversationList.GetConversationData (1).SetCallback (delegate {
			GameManager.Instance.GetCastle().GenerateHeroPosition(true);
		});

		conversationList.GetConversationData (7).SetCallback (ShowHandOnMerchant);

		conversationList.GetConversationData (8).SetCallback (ShowHandOnUpgradeHeroButton);

		conversationList.GetConversationData (12).SetCallback (delegate {
			conversationDialog.gameObject.SetActive(false);
			ShowHandOnSkillTreeButton();
			heroDetailPanel.SetSkillTreeTutorialCallback(delegate {
				HideHand();
				conversationDialog.gameObject.SetActive(true);
				conversationDialog.EnableNextButton();
			});
		});

		conversationDialog.SetCloseButtonAction (delegate {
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

		conversationDialog.SetSkipButtonAction (delegate {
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
		

	private void ShowHandOnKnight() {
		Hero knightHero = GameManager.Instance.GetCastle().GetKnight ();
		hand.ShowWordTransform (knightHero.transform, new Vector3(0.5f, -0.2f, 0f));
	}

	private void ShowHandOnHirePanel() {
		hand.ShowRectTransform (hirePanel.hireButton.transform, new Vector3(-2f, 0, 0));
	}

	private void ShowHandOnPortal() {
		WarpGate warpGate = GameManager.Instance.GetCastle().GetWarpGate ();
		hand.ShowWordTransform (warpGate.transform, new Vector3(0.5f, -0.2f, 0f));
	}

	private void ShowHandOnMerchant() {
		Merchant merchant = GameManager.Instance.GetCastle ().GetMerchant ();
		hand.ShowWordTransform (merchant.transform, new Vector3(0.5f, -0.2f, 0f));
	}

	private void ShowHandOnUpgradeHeroButton() {
		hand.ShowRectTransform (heroButton.transform, new Vector3(5f, -30f, 0f));
	}

	private void ShowHandOnLevelUpButton() {
		RectTransform upgradeButtonTransform = heroDetailPanel.GetUpgradeButtonTransform ();
		hand.ShowRectTransform (upgradeButtonTransform, new Vector3(45f, 5f, 0f));
	}

	private void ShowHandOnSkillTreeButton() {
		RectTransform upgradeButtonTransform = heroDetailPanel.GetSkillTreeButtonTransform ();
		hand.ShowRectTransform (upgradeButtonTransform, new Vector3(45f, 5f, 0f));
	}

	private void HideHand() {
		hand.Hide ();
	}
		
	#endregion

	private void StopUpdateLearningSkillTime() {
		if(updateLearningSkillSequence != null)
			updateLearningSkillSequence.Kill (false);
	}

	public void RefreshNumber() {
		UpdateRefreshButton ();
		RefreshGold ();
		RefreshGem ();

		if(conversationDialog.IsShowing() && conversationDialog.GetCurrentConversationTag().Equals(GameContants.TutorialEvent.TapHire.Value)) {
			HideHand();
			conversationDialog.EnableNextButton();
			conversationDialog.NextConversation();
		}
	}

	private void UpdateRefreshButton() {
		bool hasLevelUp = GameDataManager.Instance.GetNewSavedGame ().GetUpgradeLevel (GameContants.PartyUpgrade.ReloadButtonUpgrade.Value) > 0;
		refreshButton.gameObject.SetActive (hasLevelUp);
	}

	public void ShowHeroListPanel() {
		if(!heroDetailPanel.gameObject.activeSelf) {
			GameManager.Instance.GetCastle().SetEnableTouchHero(false);
			heroDetailPanel.Show();
			merchantMenuPanel.Hide();
		}

		if(conversationDialog.IsShowing() && conversationDialog.GetCurrentConversationTag().Equals(GameContants.TutorialEvent.TapUpgradeHero.Value)) {
			heroDetailPanel.SetEnabledCloseButton(false);
			heroDetailPanel.SetEnabledScrollRect(false);
			heroDetailPanel.SetEnabledSkillButtons(false);
			conversationDialog.SetActiveBackground(true);
			conversationDialog.NextConversation();
			HideHand();
		}
	}

	public void CloseHeroListPanel() {
		heroDetailPanel.Hide ();
		merchantMenuPanel.Show ();
	}

	// only for test
	public void StartGameButton() {
		GameManager.Instance.StartGameplayLoadingScreen ();
	}

	#region Setting

	public void ShowBlackBackground() {
		blackBackground.gameObject.SetActive(true);
		blackBackground.DOFade(0.8f, GameContants.Values.PANEL_MOVE_UP_TIME);
	}


	public void HideBlackBackground() {
		blackBackground.DOFade(0, GameContants.Values.PANEL_MOVE_DOWN_TIME).OnComplete(delegate {
			blackBackground.gameObject.SetActive(false);
		});
	}

	public void SetEnableMainControlButton(bool enable) {
		shareButton.gameObject.SetActive (enable);
		rateButton.gameObject.SetActive(enable);
		settingButton.gameObject.SetActive(enable);
		SetEnableHireAllButton (enable);
	}

	public void ShowSettingPanel() {
		ShowBlackBackground();
		SetEnableMainControlButton (false);
		settingPanel.Show ();
	}

	public void CloseSettingPanel() {
		HideBlackBackground();
		SetEnableMainControlButton (true);
		settingPanel.Hide ();
	}

	public void ShowCreditPanel() {
		settingPanel.Hide();
		creditsPanel.Show();
	}

	public void CloseCreditPanel() {
		creditsPanel.Hide();
		settingPanel.Show();
	}

	public void ShowGemShopPanle() {
		gemShopPanel.Show();
	}

	public void CloseGemShopPanel() {
		gemShopPanel.Hide();
	}

	public void ShowFanpagePanel() {
		SetEnableMainControlButton(false);
		ShowBlackBackground();
		fanpagePanel.Show();
	}

	public void CloseFanpagePanel() {
		SetEnableMainControlButton(true);
		HideBlackBackground();
		fanpagePanel.Hide();
	}

	public void ShowRatePanel() {
		ratePanel.Show();
		settingPanel.Hide();
	}

	public void CloseRatePanel() {
		ratePanel.Hide();
		settingPanel.Show();
	}

	private void UpdateIntervalRateDialog() {
		if(offlineGoldPanel.gameObject.activeSelf) {
			return;
		}

		if (intervalRatePanel.ShouldShow()) {
			ShowIntervalRateDialog();
		}
	}

	public void ShowIntervalRateDialog() {
		SetEnableMainControlButton (false);
		ShowBlackBackground();
		intervalRatePanel.Show();
	}

	public void CloseIntervalRateDialog() {
		SetEnableMainControlButton (true);
		HideBlackBackground();
		intervalRatePanel.Hide();
	}

	public void ShowFreeBuffPanel() {
		merchantMenuPanel.Hide();
		freeBuffPanel.Show();
	}

	public void CloseFreeBuffPanel() {
		merchantMenuPanel.Show();
		freeBuffPanel.Hide ();
	}

	public void WatchVideoForFreeBuff() {
		MonetizationManager.Instance.ShowRewardVideo (new HZIncentivizedAd.AdDisplayListener (delegate(string adState, string adTag) {
			if (adState.Equals("incentivized_result_complete")) {
				NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
				savedGame.GiveFreeBuff();
				AnalyticHelper.TrackWatchFreeBuff(savedGame.maxReachedFloor);
				GameManager.Instance.GetCastle().RefreshFreeBuff();
				CloseFreeBuffPanel ();
			} else if (adState.Equals ("incentivized_result_incomplete")) {
				CloseFreeBuffPanel ();
			}
		}));
	}

	public void WatchVideoForFreeAutoRestartBuff() {
		MonetizationManager.Instance.ShowRewardVideo (new HZIncentivizedAd.AdDisplayListener (delegate(string adState, string adTag) {
			if (adState.Equals("incentivized_result_complete")) {
				NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
				savedGame.GiveFreeAutoRestartBuff();
				freeBuffPanel.RefreshFreeBuff();
				AnalyticHelper.TrackWatchFreeBuff(savedGame.maxReachedFloor);
				GameManager.Instance.GetCastle().RefreshFreeBuff();
			} else if (adState.Equals ("incentivized_result_incomplete")) {
				CloseFreeBuffPanel ();
			}
		}));
	}

	public void WatchVideoForFreeExpBuff() {
		MonetizationManager.Instance.ShowRewardVideo (new HZIncentivizedAd.AdDisplayListener (delegate(string adState, string adTag) {
			if (adState.Equals("incentivized_result_complete")) {
				NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
				savedGame.GiveFreeExpBuff();
				freeBuffPanel.RefreshFreeBuff();
				AnalyticHelper.TrackWatchFreeBuff(savedGame.maxReachedFloor);
				GameManager.Instance.GetCastle().RefreshFreeBuff();
			} else if (adState.Equals ("incentivized_result_incomplete")) {
				CloseFreeBuffPanel ();
			}
		}));
	}

	public void WatchVideoForFreeGameSpeedBuff() {
		MonetizationManager.Instance.ShowRewardVideo (new HZIncentivizedAd.AdDisplayListener (delegate(string adState, string adTag) {
			if (adState.Equals("incentivized_result_complete")) {
				NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
				savedGame.GiveFreeGameSpeedBuff();
				freeBuffPanel.RefreshFreeBuff();
				AnalyticHelper.TrackWatchFreeBuff(savedGame.maxReachedFloor);
				GameManager.Instance.GetCastle().RefreshFreeBuff();
			} else if (adState.Equals ("incentivized_result_incomplete")) {
				CloseFreeBuffPanel ();
			}
		}));
	}

	#endregion

	#region MerchantMenu

	public void ShowMerchantPanel() {
		if(IsPanelOpen())
			return;

		SetEnableMainControlButton (false);

		print ("open merchant menu");
		ShowBlackBackground ();
		merchantMenuPanel.Show ();

		if(conversationDialog.IsShowing() && conversationDialog.GetCurrentConversationTag().Equals(GameContants.TutorialEvent.TapMerchant.Value)) {
			merchantMenuPanel.SetEnabledCloseButton(false);
			upgradePartyButton.interactable = false;
			upgradeMasteryButton.interactable = false;
			equipmentButton.interactable = false;
			HideHand();
			conversationDialog.gameObject.SetActive(false);
			Sequence seq = DOTween.Sequence();
			seq.AppendCallback(delegate {
				conversationDialog.gameObject.SetActive(true);
				conversationDialog.NextConversation();
			});
			seq.SetDelay(0.7f);
			seq.Play();
		}
	}

	public void CloseMerchantPanel() {
		HideBlackBackground ();
		merchantMenuPanel.Hide ();
		SetEnableMainControlButton (true);
		SetEnableHireAllButton (true);
	}
		
	public void ShowEquipmentShopPanel() {
		merchantMenuPanel.Hide();
		equipmentShopPanel.Show();
	}

	public void CloseEquipmentShopPanel() {
		merchantMenuPanel.Show();
		equipmentShopPanel.Hide();
	}

	#endregion

	#region HirePanel

	public void ShowHirePanel(Hero hero) {
		if(IsPanelOpen())
			return;

		SetEnableMainControlButton (false);
		ShowBlackBackground ();

		if (conversationDialog.IsShowing ()) {
			if (conversationDialog.GetCurrentConversationTag ().Equals (GameContants.TutorialEvent.TapKnight.Value)) {
				hirePanel.Show (hero);
				hirePanel.SetEnableHireButton (false);
				hirePanel.SetEnableCloseButton (false);
				HideHand ();
				conversationDialog.SetActiveBackground (true);
				conversationDialog.EnableNextButton ();
				conversationDialog.NextConversation ();
			}
		} 
		else {
			print ("show hire dialog");
			hirePanel.Show (hero);
		}
	}

	public void CloseHirePanel() {
		SetEnableMainControlButton(true);
		HideBlackBackground ();
		hirePanel.Hide ();
	}

	public void SetEnableHireAllButton(bool enable) {
		bool hasHireAllUpgrade = GameDataManager.Instance.GetNewSavedGame().IsPartyUpgradeUnlocked(GameContants.PartyUpgrade.HireAll.Value);
		int heroCount = GameManager.Instance.GetCastle().GetAllHeroes().Count;
		hireAllButton.SetActive (enable && hasHireAllUpgrade && heroCount > 1);
	}

	public void ShowHireAllPanel() {
		SetEnableMainControlButton (false);
		ShowBlackBackground ();
		hireAllButton.SetActive (false);
		hireAllPanel.Show ();
	}

	public void CloseHireAllPanel() {
		SetEnableMainControlButton(true);
		HideBlackBackground ();
		hireAllPanel.Hide ();

		SetEnableHireAllButton (true);
	}

	#endregion

	#region ShowResource

	public void RefreshGold() {
		long gold = GameDataManager.Instance.GetNewSavedGame().GetGold();
		goldText.text = GameContants.NumberToString(gold);
	}

	public void RefreshGem() {
		long gem = GameDataManager.Instance.GetNewSavedGame().GetGem();
		gemText.text = GameContants.NumberToString(gem);
	}

	#endregion

	#region ReloadDialog

	public void ShowReloadPanel() {
		SetEnableMainControlButton (false);
		ShowBlackBackground ();
		reloadDialog.Show ();
	}

	public void CloseReloadPanel() {
		SetEnableMainControlButton (true);
		HideBlackBackground ();
		reloadDialog.Hide ();
	}

	#endregion

	public void ShowGoButton() {
		goButton.gameObject.SetActive (true);
	}

	#region PromptPlayPanel

	public void OpenPromptPlayPanel() {
		if(IsPanelOpen())
			return;

		SetEnableMainControlButton(false);
		ShowBlackBackground();

		if (conversationDialog.IsShowing ()) {
			if (conversationDialog.GetCurrentConversationTag ().Equals (GameContants.TutorialEvent.TapPortal.Value)) {
				HideHand ();
				conversationDialog.SetActiveBackground (true);
				conversationDialog.EnableNextButton ();
				conversationDialog.NextConversation ();
				promptPlayPanel.Show ();
				promptPlayPanel.SetEnableCloseButton (false);
			}
		}
		else {
			promptPlayPanel.Show ();
		}
	}

	public void ClosePromptPlayPanel() {
		HideBlackBackground();
		SetEnableMainControlButton(true);
		promptPlayPanel.Hide ();
	}

	public void ShowPromptHeroPanel(int index) {
		promptPlayPanel.Hide (true);
		promptPlayPanel.ShowPromptHeroPanel (index);
	}

	public void ClosePromptHeroPanel() {
		promptPlayPanel.promptHeroPanel.Hide ();
		promptPlayPanel.Show ();
	}

	#endregion

	#region Inventory

	public void ShowInventoryPanel() {
	}
		

	#endregion

	#region PartyUpgradePanel

	public void ShowPartyUpgradePanel() {
		_partyUpgradePanel.Show();
		merchantMenuPanel.Hide();
	}

	public void _ClosePartyUpgradePanel() {
		_partyUpgradePanel.Hide();
		merchantMenuPanel.Show();
	}

	public void OpenPartyUpgradePanel() {
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame ();
		if(!savedGame.IsTutorialFinish(GameContants.Tutorial.IntroducePartyUpgrade.Value)) {
			if(!savedGame.IsTutorialFinish(GameContants.Tutorial.CollectMinGoldForUnlockPartyUpgrade.Value)) {
				if(savedGame.GetGold() < GameContants.GetMinGoldForUnlockPartyUpgradeTutorial()) {
					int index = GameContants.GetTutorialIndex (GameContants.Tutorial.CollectMinGoldForUnlockPartyUpgrade.Value);
					ConversationList conversationList = GameDataManager.Instance.conversationLists [index];
					conversationDialog.SetEnableSkipButton (false);
					conversationDialog.ShowConversation (conversationList);
					conversationDialog.SetActiveBackground (true);
				}
				else {
					merchantMenuPanel.Hide();
					_partyUpgradePanel.Show();

					int index = GameContants.GetTutorialIndex (GameContants.Tutorial.IntroducePartyUpgrade.Value);
					ConversationList conversationList = GameDataManager.Instance.conversationLists [index];
					conversationDialog.SetEnableSkipButton (true);
					conversationDialog.ShowConversation (conversationList);
					conversationDialog.SetActiveBackground (true);
					conversationDialog.SetCloseButtonAction (delegate {
						savedGame.FinishTutorial(GameContants.Tutorial.CollectMinGoldForUnlockPartyUpgrade.Value);
						savedGame.FinishTutorial(GameContants.Tutorial.IntroducePartyUpgrade.Value);
					});
					conversationDialog.SetSkipButtonAction (delegate {
						savedGame.FinishTutorial(GameContants.Tutorial.CollectMinGoldForUnlockPartyUpgrade.Value);
						savedGame.FinishTutorial(GameContants.Tutorial.IntroducePartyUpgrade.Value);
					});
				}
			}
		}
		else {
			merchantMenuPanel.Hide();
			_partyUpgradePanel.Show();
		}
	}

	public void ClosePartyUpgradePanel() {
		partyUpgradePanel.Hide();
		merchantMenuPanel.Show();
	}

	public void OpenMasteryUpgradePanel() {
		masteryUpgradePanel.Show();
	}

	public void CloseMasteryUpgradePanel() {
		masteryUpgradePanel.Hide();
	}

	#endregion

	#region Debug

	public void Gold() {
		GameDataManager.Instance.GetNewSavedGame().ModifyGold(999999999);
		RefreshGold();
	}

	public void Reset() {
		GameDataManager.Instance.Reset();
	}
	#endregion

	#region ArtifactPanel

	public void OpenArtifactPanel() {
		merchantMenuPanel.Hide();
		artifactPanel.Show();
	}

	public void closeArtifactPanel() {
		merchantMenuPanel.Show();
		artifactPanel.Hide();
	}

	public void TestArtifact() {
		bool isFirstTime = !GameDataManager.Instance.GetNewSavedGame().IsBossDefeated(GameContants.Boss.Level100.Value);
		if(isFirstTime) {
			GameDataManager.Instance.GetNewSavedGame().DefeatBoss(GameContants.Boss.Level100.Value);
		}

		int artifactId = GameContants.DropArtifact(GameContants.Boss.Level100.Value, isFirstTime);
	}

	#endregion

	#region ConfirmNextUniverse

	public void ShowConfirmNextUniversePanel() {
		confirmNextUniversePanel.Show();
		merchantMenuPanel.Hide ();
	}

	public void CloseConfirmNextUniversePanel() {
		confirmNextUniversePanel.Hide();
		merchantMenuPanel.Show();
	}

	public void ProceedToTheNextUniverse() {
		confirmNextUniversePanel.Hide ();
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame ();
		int currentUniverse = savedGame.currentUniverse + 1;
		int maxReachFloor = savedGame.GetMaxReachFloor();
		AnalyticHelper.TrackProceedToNextUniverse(currentUniverse, maxReachFloor);
		GameManager.Instance.StartPartyLoadingScreenFromNextUniverse ();
	}

	public void ResetUniverse() {
		GameDataManager.Instance.GetNewSavedGame ().currentUniverse = 1;
		GameDataManager.Instance.Save ();
	}

	#endregion



	#region Debug

	public void Rate() {
		MobileHelper.RateGame ();
	}

	public void Share() {
		MobileHelper.ShareGame ();
	}

	public void OpenFanpage() {
		MobileHelper.OpenFanpage ();
	}

	public void TestBossStats() {
		int universe = 1;
		for(int floor = 1; floor <= 10; floor++) {
			int dungeonFloor = floor * 10;
			int level = GameContants.GetMonsterLevelByDungeonFloor(dungeonFloor);
			Stats stats = UnitStatsGenerator.GetStatsForMiniMeleeBoss(level, universe);
			Debug.Log(string.Format("floor: {0}, level: {1}, hp: {2}, dmg {3} ~ {4}",
			                        dungeonFloor, level, stats.health.Max, stats.minAttack.Max, stats.maxAttack.Max));
		}
	}

	#endregion

	#region Purchase

	public void OnSuccess (Product purchasedProduct)  {
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		string productId = purchasedProduct.definition.id;
		if (productId.StartsWith("unlock", StringComparison.Ordinal)) {
			string heroName = PurchaseManager.ProductId.GetKeyOfProductID(productId);
			if(!savedGame.IsHeroUnlocked(heroName)) {
				savedGame.UnlockHero(heroName);
			}
			heroDetailPanel.UpdateHeroPanel(heroName);
			SoundManager.Instance.Play("Fantasy_Epic_Power_Up_2");

			// analytics
			AnalyticHelper.TrackUnlockHero(heroName, true);

			// remove ads
			GameDataManager.Instance.GetNewSavedGame().SetEnableAds(false);
		}
		else if (productId.StartsWith("gem_pack", StringComparison.Ordinal)) {
			int gem = 0;
			if(productId.EndsWith("large", StringComparison.Ordinal)) {
				gem = GameContants.Values.LARGE_GEM;

				// analytic
				AnalyticHelper.TrackPurchaseLargeGem();
			}
			else if(productId.EndsWith("medium", StringComparison.Ordinal)) {
				gem = GameContants.Values.MEDIUM_GEM;
				
				// analytic
				AnalyticHelper.TrackPurchaseMediumGem();
			}
			else if(productId.EndsWith("small", StringComparison.Ordinal)) {
				gem = GameContants.Values.SMALL_GEM;
				
				// analytic
				AnalyticHelper.TrackPurchaseSmallGem();
			}
			else if(productId.EndsWith("tiny", StringComparison.Ordinal)) {
				gem = GameContants.Values.TINY_GEM;
				
				// analytic
				AnalyticHelper.TrackPurchaseTinyGem();
			}

			// buy gem pack
			GameDataManager.Instance.GetNewSavedGame().ModifyGem(gem);
			RefreshGem();
			gemShopPanel.RefreshGem();
		}
		else if (productId.StartsWith("max_level", StringComparison.Ordinal)) {

			// max upgrade
			string upgradeTypeId = PurchaseManager.ProductId.GetKeyOfProductID(productId);
			savedGame.MaxLevelPartyUpgrade(upgradeTypeId);
			_partyUpgradePanel.UpdatePartyUpgradeItem();
			SoundManager.Instance.Play("Fantasy_Game_Positive_Unlock_5");

			// analytics
			AnalyticHelper.TrackUpgradePartyIAP(upgradeTypeId);
			
			// remove ads
			GameDataManager.Instance.GetNewSavedGame().SetEnableAds(false);
		}
	}

	public void OnFailure () {
	}

	#endregion
}
