using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Waits for both store setup and Play Games sign-in before opening the party screen.
/// </summary>
public class LoadingScreen : GameScreen, PurchaseManager.QueryPurchaseListener 
{
	private readonly string IN_APP_INITIALZATION = "IN_APP_INITIALZATION";
	private readonly string PLAY_GAME_INITIALZATION = "PLAY_GAME_INITIALZATION";
	
	/// <summary>
	/// Every key must be true before the party screen opens; both start false in Start.
	/// </summary>
	Dictionary<string, bool> finishLoading = new Dictionary<string, bool>();

	protected override void Start()
	{
		base.Start();
		finishLoading[IN_APP_INITIALZATION] = false;
		finishLoading[PLAY_GAME_INITIALZATION] = false;
	}

	public void LoadMainMenu()
	{
		GameManager.Instance.StartMainMenuScreen();
		Debug.Log("Load main menu");
	}

	public void LoadGameplay() {
		GameManager.Instance.StartGameplayScreen();
	}

	public void LoadPartyScren() {
        // Without internet neither setup is tried and the party screen opens right away.
        if (Application.internetReachability != NetworkReachability.NotReachable) {
			Debug.Log("Has internet");
			if (!PurchaseManager.Instance.IsInitialized())
            {
                PurchaseManager.Instance.InitializePurchasing(this);
            }

			if (!GooglePlayGameManager.Instance.HasSignedIn())
            {
                GooglePlayGameManager.Instance.SignIn(FinishSignInPlayGame);
            }
			else 
            {
                // Already signed in counts as a finished sign-in step.
                FinishSignInPlayGame(true);
            }
        }
		else 
		{
			Debug.Log("Doesn't has internet");
			GameManager.Instance.StartPartyScreen();
		}
    }

	void FinishInitialization(string key)
	{
		Debug.Log("finish: " + key);
		// A key reported twice stays true, so repeated callbacks do not change the outcome.
		finishLoading[key] = true;
		bool canStartGame = true;
		
		foreach(KeyValuePair<string, bool> entry in finishLoading)
		{
			canStartGame &= entry.Value;
		}

		if (canStartGame)
		{
			GameManager.Instance.StartPartyScreen();
		}
	}

	public void OnSucess(UnityEngine.Purchasing.Product[] products)
	{
		NewSavedGame savedGame = GameDataManager.Instance.GetNewSavedGame();
		savedGame.ApplySaveFromPurchase(products);
		FinishInitialization(IN_APP_INITIALZATION);
	}

	public void OnFailure()
	{
		Debug.Log("Fail");
		// On failure the party screen is opened at once, and may open again once sign-in also
		// finishes.
		GameManager.Instance.StartPartyScreen();
		FinishInitialization(IN_APP_INITIALZATION);
	}

	void FinishSignInPlayGame(bool success)
	{
		// The sign-in result is ignored; a failed sign-in still lets loading continue.
		FinishInitialization(PLAY_GAME_INITIALZATION);
	}
}
