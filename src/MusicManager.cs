/*
 * Background music: remembers the current track and its volume (0 to 1). Fades apply at once; a
 * muted player keeps the volume at 0. The on/off switch is kept in PlayerPrefs, on by default.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
	private const string VolumeKey = "music_volume_on";

	[HideInInspector]
	public static MusicManager Instance;

	[HideInInspector]
	public string currentTrack;
	[HideInInspector]
	public float volume;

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

	public void SetTrack(string trackName)
	{
		currentTrack = trackName;
		if (IsVolumeOn())
		{
			Debug.Log("Music " + trackName);
		}
	}

	public void FadeIn(float time)
	{
		volume = IsVolumeOn() ? 1f : 0f;
	}

	public void FadeOut(float time)
	{
		volume = 0f;
	}

	public bool IsVolumeOn()
	{
		return PlayerPrefs.GetInt(VolumeKey, 1) == 1;
	}

	public void SwitchVolume()
	{
		PlayerPrefs.SetInt(VolumeKey, IsVolumeOn() ? 0 : 1);
		volume = IsVolumeOn() ? 1f : 0f;
	}
}
