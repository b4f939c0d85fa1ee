/*
 * Base class for unit passives, holding the caster, trigger type and cast time. Subclasses
 * override hooks that do nothing by default.
 */
using System.Collections.Generic;
using Gamelogic.Grids;
using UnityEngine;

public class Passive : MonoBehaviour {
    [HideInInspector]
    public Unit caster;

    public enum PassiveType {
        BeforeAttack,
        AfterAttack,
        AfterGotAttacked
    }

    public PassiveType passiveType;
    public float castTime;

    public virtual void Init(Unit caster, bool setUnitAsParent) {
        this.caster = caster;
        // Parenting to the caster makes the passive follow the unit's transform.
        if (setUnitAsParent) {
            transform.parent = caster.transform;
        }
    }

    public virtual void Cast(List<Unit> additionTargets) {
        
    }

    public virtual void Disable() {

    }

    public virtual void Reset() {

    }

    public virtual void RestoreStats() {
        
    }
        
    
    
    public virtual bool IsDecay() {
        return false;
    }

    public virtual void UpdateNextTurn() {

    }

    public float GetCastTime() {
        // castTime is converted through GameContants rather than returned as it is.
        return GameContants.GetValueConstant(castTime);
    }

    public virtual bool CanCast() {
        // By default a passive may always cast; subclasses override this to add conditions.
        return true;
    }
}
