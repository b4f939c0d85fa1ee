/*
 * Holds the UI references that InventoryPanel fills for one slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventorySlot : MonoBehaviour
{
    public Image icon;
    public Button slotButton;
    public Image buttonBackground;
    public Text tierText;
}
