/*
 * Runs the Vampire boss's turn. Until hitCount exceeds 5 it dashes at one hero. Beyond that it
 * splashes blood: every living hero is hit in turn for 45% of basic damage. If no bats exist or
 * all three are dead, it then summons three immortal bats. The bats list keeps the same three
 * Monster instances across summons, so later summons reuse them instead of creating new ones.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Linq;

public class VampireAttack : Attack
{
    [SerializeField]
    private GameObject bloodImpactFx;

    [SerializeField]
    private GameObject bloodFx;

    [SerializeField]
    private Monster batPrefab;

    int maxAttackCount = 5;
    List<Monster> bats = new List<Monster>();

    public override void AttackTarget(List<Unit> targets)
    {
        base.AttackTarget(targets);

        // The comparison is strict: with maxAttackCount 5, the splash needs hitCount of 6 or more.
        if (hitCount > maxAttackCount)
        {
            PerformBloodSplash();

        }
        else
        {
            performNormalAttack();
        }

        caster.CastAfterAttackPassive();
    }

    private void performNormalAttack()
    {
        attacking = true;

        moveTime = GameContants.GetValueConstant(GameContants.Values.UNIT_MOVE_TIME);
        Unit target = PickTargets(GameplayManager.Instance.heroes.Cast<Unit>().ToList(), 1)[0];
        previousTarget = target;

        Vector3 castPosition = caster.transform.position;
        RotateCasterToTarget(caster, target);

        Sequence sequence = DOTween.Sequence();
        sequence
                .Append(caster.transform.DOMove(target.transform.position, this.moveTime)
                .OnComplete(() => ApplyDamageToTarget(target, caster.currentStats.GetBasicDamage())))
                .Append(caster.transform.DOMove(castPosition, this.moveTime));
        sequence.AppendCallback(() => {
            GameplayManager.Instance.NextTurn(GameContants.Values.NEXT_TURN_DELAY);
            if (previousTarget.IsDead())
            {
                previousTarget = null;
            }
        });

        sequence.Play();
    }

    private void PerformBloodSplash()
    {
        // Each living hero's hit is staggered by 0.1 s; with three living heroes, the hits land at
        // 0, 0.1 and 0.2 s.
        float delay = 0.0f;

        CreateFXImpact(caster, bloodFx);
        List<Unit> Targets = GameplayManager.Instance.heroes.Cast<Unit>().ToList();
        foreach (Unit target in Targets)
        {
            if (target.IsDead())
            {
                continue;
            }

            Sequence sequence = DOTween.Sequence();

            sequence.AppendCallback(() => {
                DamageValue damage = caster.GetCurrentStats().GetBasicDamage();
                // Damage is 45% of basic damage, truncated to int; for example, 200 becomes 90.
                int finalDamage = (int) (damage.GetDamage() * 0.45f);
                damage.SetDamage(finalDamage);
                
                CreateFXImpact(target, bloodImpactFx);
                ApplyDamageToTargetWithOutEffect(target, damage);

            });

            sequence.SetDelay(delay);
            sequence.Play();
            
            delay += 0.1f;

        }

        // NextTurn(0) is called at once while the staggered splash hits are still pending.
        // hitCount is reset only on the path that summons bats.
        if (AllBatDied())
        {
            CreateBats();
        }
        else
        {
            GameplayManager.Instance.NextTurn(0f);
        }
    }

    private bool AllBatDied()
    {
        // True when no bats were ever made or exactly three of them are dead.
        bool allBatDie = bats.Count == 0 || bats.Count(bat => bat.IsDead()) == 3;

        Debug.Log("all bat die: " + allBatDie);
        return allBatDie;
    }

    private void DeleteBats()
    {
        GameplayManager.Instance.RemoveUnits(x => x.unitType.Equals(Unit.UnitType.Monster) && x.IsDead());

        foreach (Monster bat in bats)
        {
            Object.Destroy(bat.gameObject);
        }
        bats.Clear();
    }

    private void CreateBats()
    {
        hitCount = 0;
        GameplayManager.Instance.dungeon.Shake(0.5f, 1);

        float delay = 0.0f;

        Debug.Log("bats: " + bats.Count);
        // Always makes three bats. With three existing bats, each one is reused by index; with
        // fewer, new ones are created and appended.
        for(int i = 0; i != 3; i++)
        {
            Stats batStats = CreateBatStats();

            Monster bat = null;

            //Resummon
            if (bats.Count == 3)
            {
                Debug.Log("resummon bat: " + i);
                bat = bats[i];
                // A reused bat is made immortal again and its stats are overwritten before
                // ReSummonMonsterUnit puts it back.
                bat.SetImmortal(true);
                bat.currentStats.Set(batStats);
                GameplayManager.Instance.ReSummonMonsterUnit(bat);
            }
            else if (bats.Count < 3)
            {
                bat = GameObject.Instantiate(batPrefab);
                // Init gets an empty Stats, which is replaced two lines below by the derived bat
                // stats.
                bat.Init(1, new Stats());
                bat.SetImmortal(true);
                bat.currentStats.Set(batStats);
                GameplayManager.Instance.AddSummonMonsterUnit(bat);
                bats.Add(bat);
            }

            Sequence sequence = DOTween.Sequence();
            sequence.AppendCallback(() => {
                CreateFXImpact(caster, bloodFx);
            });
            // The summon effects are staggered by 0.12 s. After three bats, delay is 0.36 s, which
            // is when NextTurn fires.
            sequence.SetDelay(delay);
            sequence.Play();

            delay += 0.12f;
        }

        Sequence nextTurnSequence = DOTween.Sequence();
        nextTurnSequence.AppendCallback(() => {
            GameplayManager.Instance.NextTurn(GameContants.Values.NEXT_TURN_DELAY);
        });
        nextTurnSequence.SetDelay(delay);
        nextTurnSequence.Play();

    }

    private Stats CreateBatStats()
    {
        Stats casterStats = caster.currentStats;

        // Bat attack is 15% of the caster's Max attack bounds; for example, a minAttack.Max of 100
        // gives bats 15.
        float minAttack = casterStats.minAttack.Max * 0.15f;
        float maxAttack = casterStats.maxAttack.Max * 0.15f;
        
        Stats stats = Stats.CreateBasedStats();

        // Health is set to int.MaxValue for both arguments, alongside the immortal flag set by
        // CreateBats.
        stats.health.Set(int.MaxValue, int.MaxValue);

        stats.minAttack.Set(minAttack, minAttack);
        stats.maxAttack.Set(maxAttack, maxAttack);

        return stats;
    }

}
