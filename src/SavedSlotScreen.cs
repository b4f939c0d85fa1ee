/*
 * GameScreen subclass with only an empty constructor and no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class SavedSlotScreen : GameScreen
{
	public SavedSlotScreen()
    {


	}
}
