/*
 * Holds a rune's display data and formats the value of its saved rune with a unit suffix chosen by
 * runeType.
 */
using UnityEngine;

public class RunePrefab : MonoBehaviour
{
    public GameContants.RUNE_TYPE runeType;
    public Sprite icon;
    public string fullName;
    public string shortName;
    public string description;
    private SavedRune savedRune;

    public void Init()
    {
    }

    /// <summary>
    /// Takes the saved rune's value string and appends "%" for crit, crit damage and evasion,
    /// "/turn" for health regeneration and "/drop" for gold and experience. Other types come back
    /// unchanged.
    /// </summary>
    public string GetValue()
    {
        string value = savedRune.GetValue();
        if (runeType == GameContants.RUNE_TYPE.CRIT ||
            runeType == GameContants.RUNE_TYPE.CRIT_DMG ||
            runeType == GameContants.RUNE_TYPE.EVA)
        {
            value += "%";
        }
        if (runeType == GameContants.RUNE_TYPE.HP_REG)
        {
            value += "/turn";
        }
        if (runeType == GameContants.RUNE_TYPE.GOLD ||
            runeType == GameContants.RUNE_TYPE.EXP)
        {
            value += "/drop";
        }
        return value;
    }

    public SavedRune GetSavedRune()
    {
        return savedRune;
    }
}
