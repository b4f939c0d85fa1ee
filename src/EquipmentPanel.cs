/*
 * Holds three public Image fields, set in the Inspector, with no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentPanel : MonoBehaviour
{
    public Image equipedWeaponIcon;
    public Image equipedArmorIcon;
    public Image equipedXXXIcon;
}
