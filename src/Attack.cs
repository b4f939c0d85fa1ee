/*
 * A unit's attack. Init binds it to its caster; each turn AttackTarget gets the enemies in range,
 * keeps them in previousTargets and picks previousTarget (the last target while it lives, else a
 * random one). The plain Attack is a melee dash that hits previousTarget and passes the turn;
 * subclasses call base.AttackTarget and play their own moves with the helpers below. Damage goes
 * through ApplyDamageToTarget: an evasion roll, the target's after-hit passives, the damage itself
 * (reduced by the target's damage reduction), life steal and the floating number.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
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
	/// <summary>
	/// Hits landed through ApplyDamageToTarget; the boss attacks switch moves on it and reset it.
	/// </summary>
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
		previousTargets = targets.FindAll(target => target != null && !target.IsDead());
		if (previousTarget == null || previousTarget.IsDead() || !previousTargets.Contains(previousTarget))
		{
			previousTarget = previousTargets.Count > 0 ? previousTargets[Random.Range(0, previousTargets.Count)] : null;
		}
		attackCount++;

		// Only the plain Attack strikes here; subclasses play their own moves after this call.
		if (GetType() == typeof(Attack))
		{
			PerformMeleeAttack();
		}
	}

	/// <summary>
	/// Dashes to previousTarget, hits it with a basic damage roll and comes back, then passes the
	/// turn. Without a target the turn passes at once.
	/// </summary>
	void PerformMeleeAttack()
	{
		if (previousTarget == null)
		{
			GameplayManager.Instance.NextTurn(0f);
			return;
		}

		attacking = true;
		moveTime = GameContants.GetValueConstant(GameContants.Values.UNIT_MOVE_ATTACK_TIME);
		Unit target = previousTarget;
		Vector3 initialPos = caster.transform.position;
		RotateCasterToTarget(caster, target);

		Sequence sequence = DOTween.Sequence();
		sequence
			.Append(caster.transform.DOMove(target.transform.position, moveTime)
				.OnComplete(() => {
					ApplyDamageToTarget(target, caster.currentStats.GetBasicDamage());
					caster.CastAfterAttackPassive();
				}))
			.Append(caster.transform.DOMove(initialPos, moveTime))
			.AppendCallback(() => {
				attacking = false;
				if (previousTarget != null && previousTarget.IsDead())
				{
					previousTarget = null;
				}
				GameplayManager.Instance.NextTurn(GameContants.Values.NEXT_TURN_DELAY);
			});
		sequence.Play();
	}

	/// <summary>
	/// Cells within the caster's attack range (grid steps, not counting its own cell).
	/// </summary>
	public List<RectPoint> GetAttackablePoints()
	{
		List<RectPoint> points = new List<RectPoint>();
		DungeonBuilder dungeon = GameplayManager.Instance.dungeon;
		if (dungeon == null || caster == null)
		{
			return points;
		}

		int range = GetAttackRange();
		RectPoint center = caster.cellPosition;
		for (int x = center.X - range; x <= center.X + range; x++)
		{
			for (int y = center.Y - range; y <= center.Y + range; y++)
			{
				RectPoint point = new RectPoint(x, y);
				if (point != center && point.DistanceFrom(center) <= range && dungeon.grid.GetCell(point) != null)
				{
					points.Add(point);
				}
			}
		}
		return points;
	}

	/// <summary>
	/// The living enemies (monsters for a hero, heroes for a monster) standing within range.
	/// </summary>
	public List<Unit> HasTargetInsideRange()
	{
		int range = GetAttackRange();
		return GetEnemies().FindAll(enemy => !enemy.IsDead() && enemy.cellPosition.DistanceFrom(caster.cellPosition) <= range);
	}

	int GetAttackRange()
	{
		return caster.stats != null ? caster.stats.attackRange : 1;
	}

	List<Unit> GetEnemies()
	{
		GameplayManager manager = GameplayManager.Instance;
		if (caster.unitType == Unit.UnitType.Hero)
		{
			return manager.monsters.Where(monster => monster != null).Cast<Unit>().ToList();
		}
		// Heroes that left through the exit are no longer on the floor.
		return manager.heroes.Where(hero => hero != null && !hero.atExitPoint).Cast<Unit>().ToList();
	}

	protected T GetCaster<T>() where T : Unit
	{
		return caster as T;
	}

	/// <summary>
	/// One hit: the target may evade it; otherwise its after-hit passives fire, it takes the
	/// damage and the caster steals life. Returns whether the target died.
	/// </summary>
	protected bool ApplyDamageToTarget(Unit target, DamageValue damage)
	{
		if (target == null || target.IsDead())
		{
			return false;
		}

		if (target.CanEvade())
		{
			target.OnAvoid();
			GameplayManager.Instance.CreateTextNumber(target.transform, "Miss", false, target.transform.position, Color.white);
			return false;
		}

		hitCount++;
		caster.OnAttack();
		if (caster.unitType == Unit.UnitType.Hero)
		{
			foreach (Hero hero in GameplayManager.Instance.heroes.ToList())
			{
				hero.OnReceivedNotifyAttack();
			}
		}

		target.OnGetAttacked(caster, damage.GetDamage());
		int taken = DealDamage(target, damage);

		float lifeSteal = caster.currentStats.lifeSteal.Max;
		if (lifeSteal > 0 && taken > 0 && !caster.IsDead())
		{
			caster.Heal(Mathf.Ceil(taken * lifeSteal / 100f));
		}

		bool died = target.IsDead();
		if (died)
		{
			caster.OnKillOpponent();
		}
		return died;
	}

	/// <summary>
	/// The damage alone, with no evasion roll, passive or life steal.
	/// </summary>
	protected void ApplyDamageToTargetWithOutEffect(Unit target, DamageValue damage)
	{
		if (target == null || target.IsDead())
		{
			return;
		}
		DealDamage(target, damage);
	}

	int DealDamage(Unit target, DamageValue damage)
	{
		int taken = target.ApplyDamage(damage.GetDamage());
		GameplayManager.CreateNumber(target, taken, damage.IsCrit(), new Color(255, 0, 0));
		return taken;
	}

	protected void RotateCasterToTarget(Unit caster, Unit target)
	{
		if (target == null || caster.spriteRenderer == null)
		{
			return;
		}
		if (target.transform.position.x > caster.transform.position.x)
		{
			caster.spriteRenderer.flipX = false;
		}
		else if (target.transform.position.x < caster.transform.position.x)
		{
			caster.spriteRenderer.flipX = true;
		}
	}

	/// <summary>
	/// The main direction from caster to target on the grid; a tie goes to the horizontal one.
	/// </summary>
	protected TargetDirection GetTargetDirection(Unit caster, Unit target)
	{
		int dx = target.cellPosition.X - caster.cellPosition.X;
		int dy = target.cellPosition.Y - caster.cellPosition.Y;
		if (Mathf.Abs(dx) >= Mathf.Abs(dy))
		{
			return dx < 0 ? TargetDirection.Left : TargetDirection.Right;
		}
		return dy < 0 ? TargetDirection.Down : TargetDirection.Up;
	}

	protected void CreateCastEffect()
	{
		CreateEffect(castEffectPrefab, caster.transform.position);
	}

	protected void CreateFXImpact(Unit target, GameObject fxPrefab)
	{
		CreateEffect(fxPrefab, target.transform.position);
	}

	/// <summary>
	/// A short-lived copy of the effect at the position, removed after half a second.
	/// </summary>
	void CreateEffect(GameObject fxPrefab, Vector3 position)
	{
		if (fxPrefab == null)
		{
			return;
		}
		GameObject fx = Instantiate(fxPrefab, position, Quaternion.identity);
		fx.SetActive(true);
		DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() => Destroy(fx)).Play();
	}

	/// <summary>
	/// Knocks the target a little away from the caster and back.
	/// </summary>
	protected void ApplyImpactForceToTarget(Unit caster, Unit target)
	{
		Vector3 origin = target.transform.position;
		Vector3 away = origin - caster.transform.position;
		float length = Mathf.Sqrt(away.x * away.x + away.y * away.y);
		Vector3 push = length > 0 ? away * (0.2f / length) : Vector3.zero;
		float time = GameContants.GetValueConstant(0.08f);
		DOTween.Sequence()
			.Append(target.transform.DOMove(origin + push, time))
			.Append(target.transform.DOMove(origin, time))
			.Play();
	}

	/// <summary>
	/// Up to count different living candidates in random order.
	/// </summary>
	protected List<Unit> PickTargets(List<Unit> candidates, int count)
	{
		return candidates.FindAll(unit => unit != null && !unit.IsDead())
			.OrderBy(unit => Random.value).Take(count).ToList();
	}

	protected Unit PickTarget(List<Unit> candidates)
	{
		return PickTargets(candidates, 1).FirstOrDefault();
	}

	/// <summary>
	/// One basic hit on the target, then the caster's after-attack passives; the caller passes the
	/// turn.
	/// </summary>
	protected void PerformAttack(Unit target)
	{
		RotateCasterToTarget(caster, target);
		ApplyDamageToTarget(target, caster.currentStats.GetBasicDamage());
		caster.CastAfterAttackPassive();
	}
}
