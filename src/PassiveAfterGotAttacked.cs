/*
 * Passive triggered when its owner is hit. Unit.OnGetAttacked sets caster and incomingDamage
 * before asking CanCast, then casts it at the attacker.
 */
using UnityEngine;

public class PassiveAfterGotAttacked : Passive
{
	[HideInInspector]
	public float incomingDamage;
}
