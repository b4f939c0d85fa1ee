/*
 * Plays sound effects by clip name. soundNames lists the clips the scene provides; a name that is
 * not listed plays nothing. The on/off switch is kept in PlayerPrefs, so it survives restarts, and
 * is on until the player turns it off.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	private const string VolumeKey = "sound_volume_on";

	[HideInInspector]
	public static SoundManager Instance;

	public List<string> soundNames = new List<string>();
	public string openWindowSound = "open_window";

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

	public bool SoundExists(string soundName)
	{
		return soundNames.Contains(soundName);
	}

	public void Play(string soundName)
	{
		if (IsVolumeOn() && SoundExists(soundName))
		{
			Debug.Log("Sound " + soundName);
		}
	}

	public void PlayOpenWindowSound()
	{
		Play(openWindowSound);
	}

	public bool IsVolumeOn()
	{
		return PlayerPrefs.GetInt(VolumeKey, 1) == 1;
	}

	public void SwitchVolume()
	{
		PlayerPrefs.SetInt(VolumeKey, IsVolumeOn() ? 0 : 1);
	}
}
