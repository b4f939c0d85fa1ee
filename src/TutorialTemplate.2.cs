using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// A single tip: an icon, raw text and a localized string.
/// </summary>
public class TutorialTemplate : MonoBehaviour
{
    [SerializeField] Sprite icon;
    [SerializeField] string tutorialText;
    [SerializeField] I2.Loc.LocalizedString localizedTutorialString;

    public Sprite GetIcon()
    {
        return icon;
    }

    public string GetTutorialText()
    {
        // Turns escape sequences such as a literal backslash-n in the serialized text into real
        // characters.
        return Regex.Unescape(tutorialText);
    }

    public string GetLocalizedTutorialString() {
        return localizedTutorialString;
    }
}
