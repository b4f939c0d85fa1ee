/*
 * Ranged attacker that counts its attacks. For the first maxCount attacks it strikes one random
 * unit from the targets gathered by the base class. The attack after those resets the count and
 * strikes up to totalTarget distinct random targets. With maxCount 2, attacks 1 and 2 are single,
 * attack 3 is spread, and then the cycle repeats. The whole sequence starts after a delay of one
 * unit move time.
 */
using System.Collections.Generic;
using DG.Tweening;
using System.Linq;
using UnityEngine;

public class CountRangeAttack : RangeAttack {

	public int maxCount;
	private int currentCount;

    private void Start() {
		currentCount = 0;
    }

    public override void AttackTarget(List<Unit> targets) {
        base.AttackTarget (targets);

		// Overrides the base choice with a random pick among previousTargets.
		previousTarget = previousTargets [Random.Range (0, previousTargets.Count)];

        attacking = true;
        moveTime = GameContants.GetValueConstant (GameContants.Values.UNIT_MOVE_TIME);

        RotateCasterToTarget (caster, previousTarget);

        Sequence sequence = DOTween.Sequence();

        if (castEffectPrefab != null) {
            // Tweening to the current position acts as a wait of moveTime before the cast effect
            // appears.
            sequence.Append(caster.transform.DOMove(caster.transform.position, moveTime)
                .OnComplete(() => {
                    CreateCastEffect();
                }));
        }
        
        sequence
            .AppendCallback (() => {
				if (currentCount < maxCount) {
					currentCount++;
					PerformAttack (previousTarget);
				} else if (currentCount >= maxCount) {
					currentCount = 0;
					List <Unit> heroesCancidate = new List<Unit>(previousTargets);
					// Each chosen unit is removed from a copy of the list, so no unit is hit
					// twice. The loop stops early if fewer than totalTarget candidates exist.
					for (int i = 0; i != totalTarget; i++) {
						if (heroesCancidate.Count == 0) {
							break;
						}
						int randomNumber = Random.Range(0, heroesCancidate.Count);
						Unit hero = heroesCancidate[randomNumber];
						PerformAttack (hero);
						heroesCancidate.Remove (hero);
					}
				}

            })
            .AppendCallback (() => {
                GameplayManager.Instance.NextTurn(GameContants.Values.NEXT_TURN_DELAY);
            })
            .SetDelay(GameContants.GetValueConstant(GameContants.Values.UNIT_MOVE_TIME));
        sequence.Play ();
    }
}
