using UnityEngine;

/// <summary>
/// Has no fields and an empty constructor.
/// </summary>
public class SavedGame
{
    public SavedGame()
    {
    }
}
