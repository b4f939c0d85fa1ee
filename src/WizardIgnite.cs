/*
 * A burn passive that damages its caster unit each time it is cast, for a limited number of turns.
 * Cast spawns the fire effect at that unit and applies a random damage between the set minimum and
 * maximum. Once its turn count reaches maxTurn it disables itself, and CanCast stays false from
 * then until Reset sets the count back to zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WizardIgnite : Passive
{
    private float minDamage;
    private float maxDamage;
    private int currentTurnCount;
    private int maxTurn;

    [SerializeField]
    private GameObject fireFx;

    public override void Init(Unit caster, bool setUnitAsParent)
    {
        base.Init(caster, setUnitAsParent);
        currentTurnCount = 0;
        // castTime is fixed at 0.2s for every ignite.
        castTime = 0.2f;
    }

    public override void Reset()
    {
        currentTurnCount = 0;
    }

    public void SetMaxBurnTurn(int maxTurn)
    {
        this.maxTurn = maxTurn;
    }

    public void SetDamage(float minDamage, float maxDamage)
    {
        this.minDamage = minDamage;
        this.maxDamage = maxDamage;
    }

    public float GetFinalDamage()
    {
        // The float overload of Range includes both ends, so 4 to 9 can yield any value from 4 to
        // 9.
        return UnityEngine.Random.Range(minDamage, maxDamage);
    }

    public override void Cast(List<Unit> additionTargets)
    {
        GameObject effect = Instantiate(fireFx, caster.transform.position, Quaternion.identity);
        float damage = GetFinalDamage();
        caster.ApplyDamage(damage);
        GameplayManager.CreateNumber(caster, (int)damage, false, new Color(255, 0, 0));
        currentTurnCount++;
        Debug.Log("currentTurnCount: " + currentTurnCount);
        // With maxTurn 3, the third cast disables the ignite and CanCast then returns false.
        if (currentTurnCount >= maxTurn)
        {
            Disable();
        }
    }

    public override bool CanCast()
    {
        return currentTurnCount < maxTurn;
    }

    public override void Disable()
    {
        Debug.Log("disable ignite");
        base.Disable();
    }
}
