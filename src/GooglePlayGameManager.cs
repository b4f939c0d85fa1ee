/*
 * Google Play Games: sign-in and the cloud save. The sign-in service is not rebuilt here: sign-in succeeds at once,
 * and the cloud snapshot is one file in the data folder holding GameDataManager.GetSaveString. Progress goes to the LoadSaveGameListener (the settings
 * panel): a wait call first, then a finished call or OnFailure.
 */
using System;
using UnityEngine;

public class GooglePlayGameManager : MonoBehaviour
{
	public static string CLOUD_SAVE_PATH = "/cloud_save.s";

	[HideInInspector]
	public static GooglePlayGameManager Instance;

	private bool hasSignedIn;
	private LoadSaveGameListener loadSaveGameListener;

	void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}
		DontDestroyOnLoad(transform.root.gameObject);
	}

	public bool HasSignedIn()
	{
		return hasSignedIn;
	}

	public void SignIn(Action<bool> onFinished)
	{
		hasSignedIn = true;
		Debug.Log("Play Games: signed in");
		onFinished(hasSignedIn);
	}

	public void SetLoadSaveGameListener(LoadSaveGameListener listener)
	{
		loadSaveGameListener = listener;
	}

	/// <summary>Writes the three save files to the snapshot; fails when not signed in.</summary>
	public void SaveToCloud()
	{
		loadSaveGameListener?.OnWaitedSave();
		if (!hasSignedIn)
		{
			Debug.Log("Play Games: cloud save failed, not signed in");
			loadSaveGameListener?.OnFailure();
			return;
		}
		try
		{
			System.IO.File.WriteAllText(Application.persistentDataPath + CLOUD_SAVE_PATH, GameDataManager.Instance.GetSaveString());
		}
		catch (Exception e)
		{
			Debug.Log("Play Games: cloud save failed, " + e.Message);
			loadSaveGameListener?.OnFailure();
			return;
		}
		Debug.Log("Play Games: saved to cloud");
		loadSaveGameListener?.OnFinishedSave();
	}

	/// <summary>
	/// Loads the snapshot over the current save. A missing or broken snapshot leaves the save as it is and reports
	/// OnFailure.
	/// </summary>
	public void ShowCloudSave()
	{
		loadSaveGameListener?.OnWaitedLoad();
		string path = Application.persistentDataPath + CLOUD_SAVE_PATH;
		if (!hasSignedIn || !System.IO.File.Exists(path))
		{
			Debug.Log("Play Games: no cloud save to load");
			loadSaveGameListener?.OnFailure();
			return;
		}
		string data = System.IO.File.ReadAllText(path);
		bool isCorrect = GameDataManager.Instance.IsSaveGameCorrect(data);
		if (!isCorrect)
		{
			Debug.Log("Play Games: cloud save is broken");
			loadSaveGameListener?.OnFailure();
			return;
		}
		GameDataManager.Instance.LoadFromCloud_(data);
		Debug.Log("Play Games: loaded from cloud");
		loadSaveGameListener?.OnFinishedLoad();
	}

	/// <summary>
	/// Progress of a cloud save or load, reported to the settings panel.
	/// </summary>
	public interface LoadSaveGameListener
	{
		void OnWaitedSave();
		void OnWaitedLoad();
		void OnFinishedSave();
		void OnFinishedLoad();
		void OnFailure();
	}
}
