/*
 * Holds one tutorial tip: an icon, a raw text and a localized string.
 */
using UnityEngine;
using I2.Loc;
using System.Text.RegularExpressions;

public class TutorialTemplate : MonoBehaviour
{
	[SerializeField]
	private Sprite icon;

	[SerializeField]
	private string tutorialText;

	[SerializeField]
	private LocalizedString localizedTutorialString;

	public Sprite GetIcon()
	{
		return icon;
	}

	public string GetTutorialText()
	{
		// Turns escape sequences typed in the inspector, such as \n, into real characters.
		return Regex.Unescape(tutorialText);
	}

	public string GetLocalizedTutorialString()
	{
		// The conversion resolves the term to the current language through I2 Localization.
		return localizedTutorialString;
	}
}
