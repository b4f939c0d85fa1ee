/*
 * Runs the Helion boss's turn. When the sword passive reports that all swords are activated, it
 * plays a sword rain; otherwise it attacks up to two picked heroes in turn. Each step is a
 * separate DOTween sequence started with a fixed delay, so the order comes from the timings rather
 * than from chaining: 0.6, 1.0 and 1.6 s for the rain, and 5 and 10 times moveTime for the normal
 * attack. Both branches end in NextTurn. The seven swords come from the PassiveHelionSword on the
 * caster and are indexed 0 to 6.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Linq;

public class HelionAttack : Attack
{
    [SerializeField] private GameObject swordEffect;
    [SerializeField] private string swordSoundEffect;
    [SerializeField] private string activateSwordSoundEffect;

    int maxAttackCount = 5;
    int targetCount = 2;

    public override void AttackTarget(List<Unit> targets)
    {
        base.AttackTarget(targets);

        if (AllSwordsActivated())
        {
            CastSwordsRain();
        }
        else
        {
            // The targets passed in are replaced: all heroes are reduced by PickTargets to
            // targetCount (2), and the first one is stored as previousTarget.
            targets = GameplayManager.Instance.heroes.Cast<Unit>().ToList();
            targets = PickTargets(targets, targetCount);
            previousTarget = targets[0];

            DOTween.Sequence()
                    .AppendCallback(() => performNormalAttack(previousTarget))
                    .Play();

            // If only one hero was picked, the second hit goes to that same hero.
            Unit nextTarget = (targets.Count >= 2) ? targets[1] : previousTarget;
            // The delay uses moveTime as it stands when the hit is scheduled, and
            // performNormalAttack refreshes it only when it runs. With moveTime 0.2, the second
            // hit starts at 1.0 s, after the first dash and return (0.4 s), and NextTurn follows
            // at 2.0 s.
            DOTween.Sequence()
                    .SetDelay(this.moveTime * 5)
                    .AppendCallback(() => performNormalAttack(nextTarget, isSecondAttack: true))
                    .Play();

            DOTween.Sequence()
                    .SetDelay(this.moveTime * 10)
                    .AppendCallback(() => GameplayManager.Instance.NextTurn(GameContants.Values.NEXT_TURN_DELAY))
                    .Play();


            caster.CastAfterAttackPassive();
        }
    }

    private bool AllSwordsActivated()
    {
        // The cast is unchecked, so the caster must hold a PassiveHelionSword.
        PassiveHelionSword passive = (PassiveHelionSword) caster.GetPassiveAfterGotAttack(typeof(PassiveHelionSword));
        return passive.AllSwordsActivated();
    }

    private void CastSwordsRain()
    {
		MoveAllSwordsUp();

        // The drop begins at 0.6 s, when the first sword's 0.6 s rise ends.
        Sequence sequence = DOTween.Sequence()
			.SetDelay(0.6f)
			.AppendCallback(() => MoveAllSwordDown())
			.Play();

		sequence = DOTween.Sequence()
			.SetDelay(1.0f)
			.AppendCallback(() => {
				GameplayManager.Instance.dungeon.Shake(0.5f, 2);
			})
			.Play();
		
		// The drops start at 0.6 s plus 0, 0.1, 0.25 or 0.4 s and take 0.31 s each, so the last
		// hit lands near 1.31 s. Resetting at 1.6 s comes after every hit.
		sequence = DOTween.Sequence()
			.SetDelay(1.6f)
			.AppendCallback(() => {
				ResetSwords();
				GameplayManager.Instance.NextTurn(GameContants.Values.NEXT_TURN_DELAY);
			})
			.Play();
    }

	private void MoveAllSwordsUp()
	{
        PassiveHelionSword passive = (PassiveHelionSword) caster.GetPassiveAfterGotAttack(typeof(PassiveHelionSword));
		List<GameObject> swords = passive.GetSwords();
		
		// The swords rise in four waves at 0, 0.05, 0.10 and 0.15 s: sword 0 alone, then pairs
		// 1-2, 3-4 and 5-6.
		float delay = (0.0f);
		MoveSwordUp(swords[0], delay);

		delay += (0.05f);
		MoveSwordUp(swords[1], delay);
		MoveSwordUp(swords[2], delay);

		delay += (0.05f);
		MoveSwordUp(swords[3], delay);
		MoveSwordUp(swords[4], delay);

		delay += (0.05f);
		MoveSwordUp(swords[5], delay);
		MoveSwordUp(swords[6], delay);
	}

	private void MoveSwordUp(GameObject sword, float delay)
	{
		// Rises to world y 7 over 0.6 s, then flips to -180 degrees on z almost at once.
		Sequence sequence = DOTween.Sequence()
		.Append(sword.transform.DOMoveY(7.0f, 0.6f).SetEase(Ease.OutQuart))
		.Append(sword.transform.DOLocalRotate(new Vector3(0.0f, 0.0f, -180), 0.01f))
		.SetDelay(delay)
		.Play();

		// The sound plays when the rise is scheduled, not after its delay, so all seven activation
		// sounds start together.
		if (SoundManager.Instance.SoundExists(activateSwordSoundEffect))
		{
			SoundManager.Instance.Play(activateSwordSoundEffect);
		}
	}

	private void MoveAllSwordDown()
	{
        PassiveHelionSword passive = (PassiveHelionSword) caster.GetPassiveAfterGotAttack(typeof(PassiveHelionSword));
		List<GameObject> swords = passive.GetSwords();

		// Drop waves start at 0, 0.1, 0.25 and 0.4 s after MoveAllSwordDown runs.
		float delay = (0.0f);
		MoveSwordDown(swords[0], delay);

		delay += (0.1f);
		MoveSwordDown(swords[1], delay);
		MoveSwordDown(swords[2], delay);

		delay += (0.15f);
		MoveSwordDown(swords[3], delay);
		MoveSwordDown(swords[4], delay);

		delay += (0.15f);
		MoveSwordDown(swords[5], delay);
		MoveSwordDown(swords[6], delay);
	}

	private void MoveSwordDown(GameObject sword, float delay)
	{
		// The target is chosen when the drop is scheduled, separately for each sword.
		List<Unit> targets = GameplayManager.Instance.heroes.Cast<Unit>().ToList();
		targets = PickTargets(targets, 1);
		Unit target = targets[0];
		
		// Snaps to the target's x in 0.01 s, then falls to the target's position over 0.3 s. The
		// hit lands in the callback after that fall.
		Sequence sequence = DOTween.Sequence()
		.Append(sword.transform.DOMoveX(target.transform.position.x, 0.01f))
		.Append(sword.transform.DOMove(target.transform.position, 0.3f).SetEase(Ease.OutQuart))
		.AppendCallback(() => 	{
			DamageValue damage = caster.currentStats.GetBasicDamage();
			// Each sword deals 75% of basic damage, truncated to long; for example, 200 becomes
			// 150.
			damage.SetDamage((long)(damage.GetDamage() * 0.75f));
			CreateFXImpact(target, swordEffect);
			ApplyDamageToTargetWithOutEffect(target, damage);

			if (SoundManager.Instance.SoundExists(swordSoundEffect))
			{
				SoundManager.Instance.Play(swordSoundEffect);
			}
		})
		.SetDelay(delay)
		.Play();
	}

	private void ResetSwords()
	{
        PassiveHelionSword passive = (PassiveHelionSword) caster.GetPassiveAfterGotAttack(typeof(PassiveHelionSword));
		passive.ResetSwords();
	}

    /// <summary>
    /// Picks at random between a straight dash and a jump of height 3 with one bounce. Damage is
    /// applied when the caster arrives, and it then moves back to its starting position. The damage
    /// value is taken before the move starts.
    /// </summary>
    private void performNormalAttack(Unit target, bool isSecondAttack = false)
    {
        attacking = true;

        moveTime = GameContants.GetValueConstant(GameContants.Values.UNIT_MOVE_TIME);
        Vector3 castPosition = caster.transform.position;
        RotateCasterToTarget(caster, target);

        DamageValue damage = caster.currentStats.GetBasicDamage();
        Sequence sequence = DOTween.Sequence();
        int maneuverRnd = UnityEngine.Random.Range(0, 2);
        if (maneuverRnd == 0)
        {
            sequence
                    .Append(caster.transform.DOMove(target.transform.position, this.moveTime)
                    .OnComplete(() => ApplyDamageToTarget(target, damage)))
                    .Append(caster.transform.DOMove(castPosition, this.moveTime));
        }
        else
        {
            sequence
                    .Append(caster.transform.DOJump(target.transform.position, 3, 1, this.moveTime)
                    .OnComplete(() => ApplyDamageToTarget(target, damage)))
                    .Append(caster.transform.DOMove(castPosition, this.moveTime));
        }

        sequence.Play();
    }
}
