/*
 * Waits for two startup tasks, store purchase restore and Play Games sign-in, before opening the
 * party screen, and tracks each with a flag in finishLoading. With no network, the party screen
 * opens at once. Otherwise both tasks start and each reports back through FinishInitialization,
 * which opens the party screen only when every flag is true.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public class LoadingScreen : GameScreen, PurchaseManager.QueryPurchaseListener {
	private readonly string IN_APP_INITIALZATION = "IN_APP_INITIALZATION";
	private readonly string PLAY_GAME_INITIALZATION = "PLAY_GAME_INITIALZATION";

	private Dictionary<string, bool> finishLoading = new Dictionary<string, bool>();

	protected override void Start () {
		base.Start ();
		finishLoading [IN_APP_INITIALZATION] = false;
		finishLoading [PLAY_GAME_INITIALZATION] = false;
	}

	public void LoadMainMenu() {
		GameManager.Instance. StartMainMenuScreen();
		Debug.Log ("Load main menu");
	}

	public void LoadGameplay() {
		GameManager.Instance.StartGameplayScreen();
	}

	public void LoadPartyScren() {
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			Debug.Log ("Has internet");

			// start initialize purchase
			if (!PurchaseManager.Instance.IsInitialized ()) {
				PurchaseManager.Instance.InitializePurchasing (this);
			} else {
				FinishInitialization (IN_APP_INITIALZATION);
			}

			// start init play game
			if (!GooglePlayGameManager.Instance.HasSignedIn ()) {
				GooglePlayGameManager.Instance.SignIn (FinishSignInPlayGame);
			} else {
				FinishSignInPlayGame (true);
			}
		} else {
			Debug.Log ("Doesn't has internet");
			GameManager.Instance.StartPartyScreen ();
		}

	}

	/// <summary>
	/// Marks the key done, then ANDs all the flags together. If purchases are done but sign-in is
	/// still pending, the result is false and nothing happens until the second callback arrives.
	/// </summary>
	private void FinishInitialization(string key) {
		Debug.Log ("finish: " + key);

		finishLoading [key] = true;
		bool isFinishInitialization = true;

		foreach(KeyValuePair<string, bool> entry in finishLoading) {
			isFinishInitialization &= entry.Value;
		}

		if (isFinishInitialization) {
			GameManager.Instance.StartPartyScreen ();
		}
	}

	#region OnPurchaseSucess
	public void OnSucess(Product[] products) {
		NewSavedGame newSavedGame = GameDataManager.Instance.GetNewSavedGame ();
		newSavedGame.ApplySaveFromPurchase(products);

		FinishInitialization (IN_APP_INITIALZATION);
	}

	/// <summary>
	/// On failure, the party screen opens immediately and the purchase step is still marked
	/// finished.
	/// </summary>
	public void OnFailure() {
		Debug.Log ("Fail");
		GameManager.Instance.StartPartyScreen ();
		FinishInitialization (IN_APP_INITIALZATION);
	}
	#endregion

	/// <summary>
	/// The success flag is ignored, so a failed sign-in still counts as finished.
	/// </summary>
	private void FinishSignInPlayGame(bool success) {
		FinishInitialization (PLAY_GAME_INITIALZATION);
	}
}
