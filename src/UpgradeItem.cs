/*
 * Base component for an upgrade entry with an icon and localized text, whose subclasses override
 * GetUpgradeType and the text methods. The level helpers look up the saved level for that key in
 * NewSavedGame and bound it by GameContants' maximum for the same key.
 */
using UnityEngine;

public class UpgradeItem : MonoBehaviour
{
	public Sprite icon;
	public I2.Loc.LocalizedString localizedDescription;
	protected I2.Loc.LocalizedString localizedPermanentUpgradeString;
	
	public virtual string GetDescription()
	{
		return string.Empty;
	}

	public virtual string GetBeforeValue()
	{
		return localizedDescription.ToString();
	}
	
	public virtual string GetAfterValue()
	{
		return localizedDescription.ToString();
	}

	public virtual string GetUpgradeType()
	{
		return string.Empty;
	}
	
	protected long GetCurrentLevel()
	{
		NewSavedGame data = GameDataManager.Instance.GetNewSavedGame();
		
		return data.GetUpgradeLevel (GetUpgradeType ());
	}
	
	protected long GetNextLevel()
	{
		NewSavedGame data = GameDataManager.Instance.GetNewSavedGame();
		
		long currentLevel = data.GetUpgradeLevel(GetUpgradeType());
		long nextLevel = currentLevel + 1;
		
		// Bounds the level to 1..max: level 4 of 5 gives 5, level 5 stays 5, and level 0 gives 1.
		return (long)Mathf.Clamp (nextLevel, 1, GameContants.GetMaxUpgradeLevel (GetUpgradeType ()));
	}
	
	protected long GetMaxLevel()
	{
		return GameContants.GetMaxUpgradeLevel (GetUpgradeType ());
	}
}
