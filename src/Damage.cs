/*
 * Serializable pair of a damage amount and its physical or magical type.
 */
using UnityEngine;

[System.Serializable]
public class Damage {
    public enum DamageType {Physical, Magical};

    public DamageType damageType;
    public int damage;
}
