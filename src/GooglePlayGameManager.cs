// Skeleton: behaviour pending (issue 7).
using System;
using UnityEngine;

public class GooglePlayGameManager : MonoBehaviour
{
	[HideInInspector]
	public static GooglePlayGameManager Instance;

	void Awake()
	{
		Instance = this;
	}

	public bool HasSignedIn()
	{
		return false;
	}

	public void SignIn(Action<bool> onFinished)
	{
	}

	public void SetLoadSaveGameListener(LoadSaveGameListener listener)
	{
	}

	public void SaveToCloud()
	{
	}

	public void ShowCloudSave()
	{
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
