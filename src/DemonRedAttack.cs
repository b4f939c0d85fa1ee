/*
 * Every attack takes the explosion path. After a moveTime pause, the dungeon shakes and the effect
 * spawns at the caster. Then each living hero is pushed back, shown a number, loses health and is
 * notified through OnGetAttacked. Health is changed directly with ModifyHealth and OnGetAttacked
 * rather than through ApplyDamageToTarget. The turn advances once the whole sequence ends.
 */
using System.Collections.Generic;
using DG.Tweening;
using Gamelogic.Grids;
using UnityEngine;
using System.Linq;

/// <summary>
/// Demon explodes on every attack, damaging every living hero on the floor.
/// </summary>
public class DemonRedAttack : Attack {

	public GameObject explosionFX;

	private int attackCount;

	private int maxAttackCount = 3;

	public override void AttackTarget(List<Unit> targets) {
		base.AttackTarget (targets);
		
		performExplosionAttack ();
	}

	private void performNormalAttack() {
		
	}

	private void performExplosionAttack() {
		attackCount = 0;

		moveTime = GameContants.GetValueConstant (GameContants.Values.UNIT_MOVE_TIME);

		RotateCasterToTarget (caster, previousTarget);

		Sequence sequence = DOTween.Sequence();

		sequence
			.Append(caster.transform.DOMove(caster.transform.position, moveTime)
				.OnComplete(() => {
					GameplayManager.Instance.dungeon.Shake(0.5f, 1);

					CreateFXImpact (caster, explosionFX);
					foreach (Unit hero in GameplayManager.Instance.heroes) {
						if (hero.IsDead()) {
							continue;
						}
						// Damage is rolled inside the loop, so each hero can take a different
						// amount and crit on its own.
						DamageValue damage = caster.GetCurrentStats().GetBasicDamage();

						ApplyImpactForceToTarget (caster, hero);

						GameplayManager.Instance.CreateTextNumber (hero.transform, damage.GetDamage().ToString(), damage.IsCrit(), hero.transform.position, new Color(255, 0, 0));
						hero.ModifyHealth(-damage.GetDamage());
						hero.OnGetAttacked(caster, damage.GetDamage());
					}
				}))
			.AppendCallback (() => {
				// The delay waits out the explosion plus a short margin before the next turn.
				GameplayManager.Instance.NextTurn(moveTime + 0.15f);
			});
		sequence.Play ();
	}
}
