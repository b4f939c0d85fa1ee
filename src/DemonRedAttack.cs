using System.Collections.Generic;
using DG.Tweening;
using Gamelogic.Grids;
using UnityEngine;
using System.Linq;

/// <summary>
/// Demon explodes on every attack, damaging all living heroes around it.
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

		Vector3 initialPos = caster.transform.position;

		RotateCasterToTarget (caster, previousTarget);

		Sequence sequence = DOTween.Sequence();

		RectPoint casterCellPos = new RectPoint (caster.cellPosition.X, caster.cellPosition.Y);
		// The caster's own grid cell is looked up as the stay-in-place target.
		Vector3 dungeonTargetPos = GameplayManager.Instance.dungeon.grid [caster.cellPosition].transform.position;
		sequence
			.Append(caster.transform.DOMove(caster.transform.position, moveTime)
				.OnComplete(() => {
					GameplayManager.Instance.dungeon.Shake(0.5f, 1);

					CreateFXImpact (caster, explosionFX);
					foreach (Unit u in GameplayManager.Instance.heroes) {
						if (u.IsDead()) {
							continue;
						}
						// Damage is rolled again for each hero, so crits differ per hero.
						DamageValue damage = caster.GetCurrentStats().GetBasicDamage();

						ApplyImpactForceToTarget (caster, u);

						GameplayManager.Instance.CreateTextNumber (u.transform, damage.GetDamage().ToString(), damage.IsCrit(), u.transform.position, new Color(255, 0, 0));
						u.ModifyHealth(-damage.GetDamage());
						u.OnGetAttacked(caster, damage.GetDamage());
					}
				}))
			.AppendCallback (() => {
				GameplayManager.Instance.NextTurn(moveTime + 0.15f);
			});
		sequence.Play ();
	}
}
