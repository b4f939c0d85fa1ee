/*
 * Aura effect carried by a unit; Hero shows or hides its GameObject.
 */
using UnityEngine;

public class UniverseAura : MonoBehaviour
{
}
