/*
 * Declares a MonoBehaviour component with no fields or methods of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroSelectionPanel : MonoBehaviour
{
    
}
