using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Saved-slot screen with no behaviour of its own beyond the base class.
/// </summary>
public class SavedSlotScreen : GameScreen
{
    
}
