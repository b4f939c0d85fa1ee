/*
 * Runs the Wizard's projectile turn. AttackTarget picks the current target and, at four or more
 * charges, adds one extra random living monster. performAttack then drops a projectile on each
 * target from above right, staggered 0.15s apart, with damage and size scaled by the charges. The
 * first projectile to land does full damage and later ones do half, and each may ignite its
 * target. A closing sequence then resets the charges and hands the turn on after the last
 * projectile lands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

public class WizardAttack : ProjectileAttack
{
    [SerializeField]
    private WizardIgnite ignitePrefab;
    private void Start()
    {
    }

    public override void AttackTarget(List<Unit> targets)
    {
        base.AttackTarget(targets);
        Wizard wizard = (Wizard) caster;
        // The incoming list is replaced by every monster, so only previousTarget and this pool
        // decide who is hit.
        targets = GameplayManager.Instance.monsters.Cast<Unit>().ToList();
        if (previousTarget != null)
        {
            List<Unit> listOfTarget = new List<Unit>() { previousTarget };
            if (wizard.GetChargeCount() >= 4)
            {
                List<Unit> list = new List<Unit>(targets);
                list.Remove(previousTarget);
                // Ordering by fresh Guids shuffles the living candidates, so Take(1) picks one at
                // random. With no other living monster, only previousTarget is hit.
                list = list.FindAll(x => x != null && !x.IsDead()).OrderBy(a => Guid.NewGuid()).Take(1).ToList();
                if (list.Count > 0)
                {
                    listOfTarget.Add(list[0]);
                }
            }

            performAttack(listOfTarget);
        }
    }

    public void performAttack(List<Unit> targets)
    {
        float delay = 0;
        Wizard wizard = (Wizard)caster;
        // Scale and damage are computed once before the loop, so charges are read once for every
        // projectile; they are reset once the projectiles have landed and rolled their ignite.
        Vector3 scale = GetProjectileScale(wizard.GetChargeCount());
        DamageValue damage = GetDamage();
        int targetCount = 0;

        for (int i = 0; i != targets.Count; i++)
        {
            Unit target = targets[i];

            RotateCasterToTarget(caster, target);

            // Spawns the projectile 2 units right of and above the target, then points it at the
            // target.
            Vector3 spawnPosition = new Vector3(target.transform.position.x + 2f, target.transform.position.y + 2f, 0);
            GameObject projectile = Instantiate(projectilePrefab, spawnPosition, Quaternion.identity);
            Vector3 rotation = target.transform.position - projectile.transform.position;
            projectile.transform.rotation = Quaternion.LookRotation(Vector3.forward, rotation);
            projectile.transform.localScale = scale;

            Sequence seq = DOTween.Sequence();
            seq.Append(projectile.transform.DOMove(target.transform.position, GameContants.GetValueConstant(GameContants.Values.ARROW_SPEED)).OnComplete(delegate
            {
                Destroy(projectile);
                // targetCount counts landings, not list order, and the first to land gets full
                // damage. All flights last ARROW_SPEED and start 0.15s apart, so the first to land
                // is the first target in the list.
                ApplyDamageToTarget(target, targetCount == 0 ? damage : GetReduceDamage(damage));
                targetCount++;

                if (wizard.CanCastIgnite())
                {
                    AddIgniteToTarget(target);
                }

                caster.CastAfterAttackPassive();
            }));
            seq.SetDelay(delay);
            seq.Play();

            delay += 0.15f;
        }

        Sequence onCompleteSeq = DOTween.Sequence();

        onCompleteSeq.AppendCallback(delegate
        {
            wizard.ResetChargeCount();
            GameplayManager.Instance.NextTurn(GameContants.Values.NEXT_TURN_DELAY);
        });
        // After the loop, delay is 0.15s times the target count. With two targets, the last
        // projectile lands at ARROW_SPEED + 0.15 and this runs at ARROW_SPEED + 0.3.
        onCompleteSeq.SetDelay(GameContants.GetValueConstant(GameContants.Values.ARROW_SPEED) + delay);
        onCompleteSeq.Play();
    }

    public Vector3 GetProjectileScale(int chargeCount)
    {
        // Adds 0.35 per charge, capped at 2.5. Four charges give 1.4 and a scale of (2.4, 2.4, 1);
        // seven give 2.45, and eight or more hit the cap.
        float scale = chargeCount * 0.35f;
        if (scale >= 2.5f)
        {
            scale = 2.5f;
        }
        return new Vector3(1f + scale, 1f + scale, 1f);
    }

    private DamageValue GetDamage()
    {
        Wizard wizard = (Wizard)caster;
        int originalDamage = caster.GetCurrentStats().GetRandomAttack();
        Debug.Log("original damage: " + originalDamage);
        if (wizard.IsChargeEnable())
        {
            float minDamge = wizard.GetMinDamageBonusPerCharge(wizard.GetSkillLevel());
            float maxDamage = wizard.GetMaxDamageBonusPerCharge(wizard.GetSkillLevel());
            // Bonus is one random per-charge roll times the charge count, e.g. roll 5 with 4
            // charges adds 20; performAttack resets the charges after the projectiles land.
            float bonus = UnityEngine.Random.Range(minDamge, maxDamage) * wizard.GetChargeCount();
            originalDamage += (int) bonus;  
        }
        return new DamageValue(originalDamage, wizard.currentStats.criticalChance.Max, wizard.currentStats.criticalDamage.Max);
    }

    private DamageValue GetReduceDamage(DamageValue originalDamage)
    {
        Wizard wizard = (Wizard)caster;
        // Halves and truncates, so 25 becomes 12. The critical values are read from the stats
        // again.
        return new DamageValue((long)(originalDamage.GetDamage() * 0.5f), wizard.currentStats.criticalChance.Max, wizard.currentStats.criticalDamage.Max);
    }

    private void AddIgniteToTarget(Unit target)
    {
        Wizard wizard = (Wizard)caster;
        if (target.CheckBeforeAttackPassiveExist(typeof(WizardIgnite)))
        {
            WizardIgnite ignite = target.GetPassiveBeforeAttack(typeof(WizardIgnite)) as WizardIgnite;
            Debug.Log("0reset ignite");
            // An ignite that is still burning is left as it is. Only an expired one gets fresh
            // damage values and its turn count reset.
            if (!ignite.CanCast())
            {
                Debug.Log("1reset ignite");
                ignite.SetDamage(wizard.GetMinBurnDamage(), wizard.GetMaxBurnDamage());
                ignite.Reset();
            }
        }
        else
        {
            Debug.Log("add ignite");
            WizardIgnite ignite = Instantiate(ignitePrefab);
            ignite.SetMaxBurnTurn(wizard.GetMaxIgniteBurnTurn());
            ignite.SetDamage(wizard.GetMinBurnDamage(), wizard.GetMaxBurnDamage());
            // A new ignite gets its turn limit only here, so a reused one keeps the limit it was
            // created with.
            target.AddBeforeAttackPassive(ignite, true);
        }
    }
}
