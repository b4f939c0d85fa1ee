using System.Collections.Generic;
using DG.Tweening;
using System.Linq;
using UnityEngine;

/// <summary>
/// Vampire only acts on its vampiric attack once the counter reaches 2; below that the normal
/// attack does nothing.
/// </summary>
public class VampireAttack : Attack {

    public GameObject vampiricFX;

    private int maxAttackCount = 2;

    /// <summary>
    /// This field hides any attackCount declared in Attack, so base logic and this class count
    /// separately.
    /// </summary>
    private int attackCount;

    public void performVampiricAttack() {
        attackCount = 0;

        Unit target = PickTarget (GameplayManager.Instance.heroes.Cast<Unit>().ToList());

        CreateFXImpact (target, vampiricFX);
        ApplyImpactForceToTarget (caster, target);

        DamageValue damage = caster.GetCurrentStats().GetBasicDamage();

        GameplayManager.Instance.CreateTextNumber(target.transform, damage.GetDamage().ToString(), damage.IsCrit(), target.transform.position, new Color(255, 0, 0));
        // Damage is applied directly and shown as red text, rather than going through
        // ApplyDamageToTarget.
        target.ModifyHealth(-damage.GetDamage());
        target.OnGetAttacked(caster, damage.GetDamage());

        // Heals 5% of max health, truncated, e.g. a max of 1000 gives 50.
        int amountHeal = (int)(0.05f * caster.currentStats.health.Max);
        GameplayManager.Instance.CreateTextNumber(caster.transform, amountHeal.ToString(), false, caster.transform.position, new Color(0, 255, 0));
        caster.ModifyHealth(amountHeal);

        Sequence sequence = DOTween.Sequence();
        sequence
            .AppendCallback (() => {
                GameplayManager.Instance.NextTurn(0.15f);
            })
            .SetDelay(GameContants.GetValueConstant(GameContants.Values.UNIT_MOVE_TIME));
        sequence.Play ();
    }

    private void performNormalAttack() {   
    }

    public override void AttackTarget(List<Unit> targets) {
        base.AttackTarget (targets);

        if (attackCount < maxAttackCount) {
            performNormalAttack ();
        } else {
            performVampiricAttack ();
        }
    }
}
