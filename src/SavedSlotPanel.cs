/*
 * One save-slot entry of the main menu.
 */
using UnityEngine;

public class SavedSlotPanel : MonoBehaviour
{
}
