// Skeleton: behaviour pending (issue 5).
using System.Collections.Generic;
using Gamelogic.Grids;
using UnityEngine;

public class Attack : MonoBehaviour
{
	public enum TargetDirection
	{
		Up,
		Down,
		Left,
		Right
	}

	[System.NonSerialized]
	public Unit previousTarget;

	protected Unit caster;
	protected List<Unit> previousTargets = new List<Unit>();
	protected float moveTime;
	protected bool attacking;
	protected int hitCount;
	protected int attackCount;
	[SerializeField]
	protected int totalTarget = 1;
	protected int currentAttackCount;

	public GameObject projectilePrefab;
	public GameObject castEffectPrefab;
	public string soundFXImpact;

	public virtual void Init(Unit caster)
	{
		this.caster = caster;
	}

	public virtual void AttackTarget(List<Unit> targets)
	{
	}

	public List<RectPoint> GetAttackablePoints()
	{
		return new List<RectPoint>();
	}

	public List<Unit> HasTargetInsideRange()
	{
		return new List<Unit>();
	}

	protected T GetCaster<T>() where T : Unit
	{
		return caster as T;
	}

	protected bool ApplyDamageToTarget(Unit target, DamageValue damage)
	{
		return false;
	}

	protected void ApplyDamageToTargetWithOutEffect(Unit target, DamageValue damage)
	{
	}

	protected void RotateCasterToTarget(Unit caster, Unit target)
	{
	}

	protected TargetDirection GetTargetDirection(Unit caster, Unit target)
	{
		return TargetDirection.Right;
	}

	protected void CreateCastEffect()
	{
	}

	protected void CreateFXImpact(Unit target, GameObject fxPrefab)
	{
	}

	protected void ApplyImpactForceToTarget(Unit caster, Unit target)
	{
	}

	protected List<Unit> PickTargets(List<Unit> candidates, int count)
	{
		return new List<Unit>();
	}

	protected Unit PickTarget(List<Unit> candidates)
	{
		return null;
	}

	protected void PerformAttack(Unit target)
	{
	}
}
