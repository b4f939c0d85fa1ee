/*
 * An empty class: only a parameterless constructor, no fields.
 */
using UnityEngine;

public class SavedGame
{
    public SavedGame()
    {
    }
}
