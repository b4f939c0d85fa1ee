/*
 * Base MonoBehaviour for a hero or monster standing on a cell of the dungeon grid, taking part in
 * turn-based fights. Init builds the live currentStats from capped base stats plus a bonus Stats
 * and hooks up the Stopable and OvertimeDebuff components; combat then flows through ModifyHealth
 * or ApplyDamage, OnDie frees the grid cell, and passive lists are triggered around attacks, hits,
 * evasion and turn changes. Movement is animated with DOTween, and grid occupancy and the turn
 * hand-off are updated only when a tween finishes. Awake and Init both create the passive lists,
 * so passives must be registered after Init.
 */
using Gamelogic.Grids;
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(PassiveHealthRegen))]
public class Unit : MonoBehaviour
{
    public enum UnitState
    {
        None,
        Idle,
        FindTarget,
        Move,
        Attack,
    }

    public enum UnitType
    {
        Hero,
        Monster
    }

    /// <summary>
    /// Set true by Init; SetCanPerform also switches the sprite animation with it.
    /// </summary>
    private bool canPerform;

    [HideInInspector]
    public RectPoint cellPosition;
    public UnitType unitType;

    [HideInInspector]
    public bool idle = true;
    protected string footStepSound = "StepStone03";
    protected HpBar hpBar;

    [HideInInspector]
    public UnitState state = UnitState.Idle;

    /// <summary>
    /// Template stats; only moveRange is read here, while combat reads and changes currentStats.
    /// </summary>
    public Stats stats;
    public Stats currentStats;
    public int level;

    /// <summary>
    /// While true, IsDead stays false even at minimum health; OnDie clears it.
    /// </summary>
    private bool isImmortal;

    public string unitName;
    protected List<RectPoint> movablePoints;
    protected List<RectPoint> attackablePoints;

    [HideInInspector]
    public SpriteRenderer spriteRenderer;
    [HideInInspector]
    public SpriteAnimation spriteAnimation;

    [HideInInspector]
    public Attack attack;

    protected UniverseAura universeAura;
    protected List<Stopable> stopableList;
    protected List<OvertimeDebuff> overtimeDebuffList;

    protected List<Passive> nextTurnPassives;
    protected List<Passive> beforeAttackPassives;
    protected List<Passive> afterAttackPassives;
    protected List<PassiveAfterGotAttacked> afterGotAttackedPassives;
    protected List<Passive> avoidPassives;
    PassiveHealthRegen passiveHealthRegen = null;

    public bool CanPerform()
    {
        return canPerform;
    }

    public void SetUniverseAura(UniverseAura universeAura)
    {
        this.universeAura = universeAura;
    }

    public void SetCanPerform(bool canPerform)
    {
        this.canPerform = canPerform;
        // spriteAnimation is assigned in Start, so this must run after Start.
        spriteAnimation.enabled = canPerform;
    }

    protected static float EuclideanDistance(RectPoint p, RectPoint q)
    {
        int dx = p.X - q.X;
        int dy = p.Y - q.Y;
        // Straight-line cell distance: (0,0) to (3,4) gives sqrt(9+16) = 5.
        float dist = Mathf.Sqrt(dx * dx + dy * dy);
        return dist;
    }

    void Awake()
    {
        nextTurnPassives = new List<Passive>();
        beforeAttackPassives = new List<Passive>();
        afterAttackPassives = new List<Passive>();
        afterGotAttackedPassives = new List<PassiveAfterGotAttacked>();
        avoidPassives = new List<Passive>();
    }

    // Use this for initialization
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteAnimation = GetComponent<SpriteAnimation>();
        state = UnitState.None;
        attack = GetComponent<Attack>();
        // Needs an Attack component on the same GameObject; the Attack then refers back to this
        // unit.
        attack.Init(this);
    }

    public virtual void Init(int level, Stats additionalStats)
    {
        this.level = level;

        canPerform = true;

        // Recreating the lists here drops any passive added between Awake and Init.
        nextTurnPassives = new List<Passive>();
        beforeAttackPassives = new List<Passive>();
        afterAttackPassives = new List<Passive>();
        afterGotAttackedPassives = new List<PassiveAfterGotAttacked>();
        avoidPassives = new List<Passive>();

        // Bonuses are added on top of the base stats, whose evasion and damage reduction are
        // capped at 50.
        currentStats = Stats.CreateBasedStats();
        currentStats.Add(additionalStats);

        stopableList = GetComponents<Stopable>().ToList();
        foreach (Stopable stopable in stopableList)
        {
            stopable.Init(this);
        }

        overtimeDebuffList = GetComponents<OvertimeDebuff>().ToList();
        foreach (OvertimeDebuff overtimeDebuff in overtimeDebuffList)
        {
            // Every OvertimeDebuff already on the GameObject is bound to this unit and later
            // advanced by CastAfterAttackPassive.
            overtimeDebuff.Init(this, false);
        }
    }

    protected void InitPassiveSkills()
    {
    }

    protected void ClearPassiveSkills()
    {
        ClearPassiveSkills(beforeAttackPassives);
    }

    /// <summary>
    /// Destroys the GameObject of each passive before emptying the list; only the before-attack
    /// list is cleared this way.
    /// </summary>
    void ClearPassiveSkills(List<Passive> passiveSkills)
    {
        foreach (Passive passive in passiveSkills)
        {
            Destroy(passive.gameObject);
        }
        passiveSkills.Clear();
    }

    public virtual void FadeOut()
    {
        // SetUpdate(true) makes DOTween run the 0.15 s fade on unscaled time, so it still plays
        // when Time.timeScale is 0.
        GetComponent<SpriteRenderer>().DOFade(0.00f, 0.15f).SetUpdate(true);
    }

    public virtual void FadeIn()
    {
        GetComponent<SpriteRenderer>().DOFade(1.00f, 0.15f).SetUpdate(true);
    }

    protected void AddAdditionalStats(Stats stats)
    {
        currentStats.Add(stats);
    }

    public Stats GetCurrentStats()
    {
        return currentStats;
    }

    public Unit GetTarget()
    {
        // The target is whatever the Attack component last hit.
        return this.attack.previousTarget;
    }

    public void AddBeforeAttackPassive(Passive passive, bool attachToUnit)
    {
        // The passive is bound to this unit before it joins the list consulted by
        // CastBeforeAttackPassive.
        passive.Init(this, attachToUnit);
        beforeAttackPassives.Add(passive);
    }

    public void RemoveBeforeAttackPassive(Passive passive)
    {
        beforeAttackPassives.Remove(passive);
    }

    public bool CheckBeforeAttackPassiveExist(Type type)
    {
        return beforeAttackPassives.Any(i => i.GetType() == type);
    }

    public Passive GetPassiveBeforeAttack(Type type)
    {
        // Matches the exact runtime type, not subclasses; LINQ Single throws when no passive or
        // more than one passive matches.
        return beforeAttackPassives.Where(i => i.GetType().Equals(type)).Single();
    }

    public bool CheckAfterGotAttackedPassiveExist(Type type)
    {
        return afterGotAttackedPassives.Any(i => i.GetType() == type);
    }

    public PassiveAfterGotAttacked GetPassiveAfterGotAttack(Type type)
    {
        return afterGotAttackedPassives.Where(i => i.GetType().Equals(type)).Single();
    }

    public void AddAfterGotAttackedPassive(PassiveAfterGotAttacked passive, bool attachToUnit)
    {
        passive.Init(this, attachToUnit);
        afterGotAttackedPassives.Add(passive);
    }

    public virtual void OnNextTurns(List<Unit> enemy)
    {
        foreach (Passive nextTurnPassive in nextTurnPassives)
        {
            nextTurnPassive.Cast(enemy);
        }
    }

    public virtual void OnDie()
    {
        // Passives are disabled but stay in the list.
        foreach (Passive passive in beforeAttackPassives)
        {
            passive.Disable();
        }

        DungeonBuilder dungeon = GameplayManager.Instance.dungeon;
        // Releasing the cell lets other units path through and occupy it.
        dungeon.grid[cellPosition].walkable = true;
        dungeon.grid[cellPosition].unit = null;
        isImmortal = false;
    }

    public virtual void OnGetAttacked(Unit fromUnit, float damage)
    {
        if (IsDead())
            return;

        // called by enemy before apply attack damage

        //no apply value such as bonus stat before getting attack.
        //so dont need deepcopy for traffick safe
        List<Unit> target = new List<Unit>();
        // Each after-hit passive receives the attacker as its single target.
        target.Add(fromUnit);
        foreach (var item in afterGotAttackedPassives)
        {
            // caster and incomingDamage are set before CanCast, so a passive can decide from the
            // incoming damage whether to fire.
            item.caster = this;
            item.incomingDamage = damage;
            if (item.CanCast())
            {
                item.Cast(target);
            }
        }
    }

    public virtual void OnReceivedNotifyAttack()
    {
    }

    public virtual void OnAttack()
    {
    }

    public virtual void OnKillOpponent()
    {
    }

    public virtual void OnAvoid()
    {
        foreach (Passive passive in avoidPassives)
        {
            // Avoid passives are cast with an empty target list.
            passive.Cast(new List<Unit>());
        }
    }

    /// <summary>
    /// 죽은 유닛을 넘깁니다
    /// </summary>
    public virtual float OnEnemyDied(Unit deadEnemy)
    {
        return 0.0f;
    }

    // message from attack unit. calcuated full damage.
    public virtual int ModifyHealth(float damage)
    {
        float damageReduction = currentStats.damageReduction.Max;
        // Damage comes negative (an attack passes -damage). reduceDamage is the reduction's percent
        // of it, and the unit takes the rest: -100 damage at reduction 0 gives -100 taken, and at
        // reduction 25 it gives reduceDamage -25 and -75 taken.
        int reduceDamage = (int)(damage * (damageReduction / 100.0f));
        int takenDamage = (int)(damage - reduceDamage);

        Debug.Log(string.Format("damage:{0}, damge red:{1}, final: {2}", damage, reduceDamage, takenDamage));

        // OnDie runs once IsDead (never while immortal); the return value is the amount computed
        // above.
        currentStats.health.Modify(takenDamage);
        if (IsDead())
        {
            OnDie();
        }

        return takenDamage;
    }

    public void Heal(float healValue)
    {
        currentStats.health.Modify(healValue);
        // Shows the healed amount as floating text at the unit's position.
        GameplayManager.Instance.CreateTextNumber(transform, "+" + healValue.ToString(), false, transform.position, new Color(0f, 255f, 0f));
    }

    // message from Debuffs
    public virtual int ApplyDamage(float damage)
    {
        // Debuff damage treats the reduction Max as a percentage: 80 damage at 25 gives
        // reduceDamage 20 and 60 taken, with both values truncated to int.
        float damageReduction = currentStats.damageReduction.Max;
        int reduceDamage = (int)(damage * (damageReduction / 100.0f));
        int takenDamage = (int)(damage - reduceDamage);
        currentStats.health.Modify(-takenDamage);
        if (IsDead())
        {
            OnDie();
        }

        return takenDamage;
    }

    public bool IsDead()
    {
        // Dead means health has reached its minimum while the unit is not immortal.
        return currentStats.health.ReachedMin() && !isImmortal;
    }

    public bool IsImmortal()
    {
        return isImmortal;
    }

    public void SetImmortal(bool value)
    {
        isImmortal = value;
    }

    #region utilization
    protected bool IsPointInThisArea(List<RectPoint> points, RectPoint checkingPoint)
    {
        foreach (RectPoint point in points)
        {
            if (checkingPoint == point)
                return true;
        }
        return false;
    }

    public List<RectPoint> GetMovablePoints()
    {
        DungeonBuilder dungeon = GameplayManager.Instance.dungeon;
        List<RectPoint> movablePoints = new List<RectPoint>();
        int range = stats.moveRange;
        // Collects cells in a cross: the same row and the same column out to moveRange, skipping
        // the unit's own cell, cells off the grid and cells that are not walkable. At (3,4) with
        // range 1 this checks (2,4), (4,4), (3,3) and (3,5).
        for (int x = cellPosition.X - range; x <= cellPosition.X + range; ++x)
        {
            RectPoint newPoint = new RectPoint(x, cellPosition.Y);
            DungeonCell checkingCell = dungeon.grid.GetCell(newPoint);
            if (checkingCell != null && checkingCell.walkable && newPoint != cellPosition)
                movablePoints.Add(new RectPoint(x, cellPosition.Y));
        }

        for (int y = cellPosition.Y - range; y <= cellPosition.Y + range; ++y)
        {
            RectPoint newPoint = new RectPoint(cellPosition.X, y);
            DungeonCell checkingCell = dungeon.grid.GetCell(newPoint);
            if (checkingCell != null && checkingCell.walkable && newPoint != cellPosition)
                movablePoints.Add(new RectPoint(cellPosition.X, y));
        }
        return movablePoints;
    }

    protected virtual void MoveToPoints(PointList<RectPoint> points, Sequence callback)
    {
        DungeonBuilder dungeon = GameplayManager.Instance.dungeon;
        float delay = 0.0f;
        float time = GameContants.GetValueConstant(GameContants.Values.UNIT_MOVE_TIME);
        // Each step tween is queued after the previous one plus UNIT_MOVE_DELAY; with three points
        // and step time t they start at 0, t+d and 2(t+d).
        for (int pointIdx = 0; pointIdx != points.Count; pointIdx++)
        {
            DungeonCell cell = dungeon.grid[points[pointIdx]];
            this.transform.DOMove(cell.transform.position, time).SetDelay(delay);
            delay += time + GameContants.Values.UNIT_MOVE_DELAY;
        }

        // The callback sequence is delayed until every step has finished, 3(t+d) in that example;
        // cellPosition is not changed here.
        callback.SetDelay(delay);

        callback.Play();
    }

    public void RotateToMoveDirection(RectPoint newPoint)
    {
        // Faces right when moving right and left when moving left; vertical moves keep the current
        // facing.
        if (newPoint.X > cellPosition.X)
            spriteRenderer.flipX = false;            
        else if (newPoint.X < cellPosition.X)
            spriteRenderer.flipX = true;

    }

    protected bool GetAnyPath(out RectPoint newPoint)
    {
        DungeonBuilder dungeon = GameplayManager.Instance.dungeon;
        List<RectPoint> pathablePointse = new List<RectPoint>();
        // Reads the four orthogonal neighbours through the grid indexer, so each of them must
        // exist on the grid. Only walkability is checked here, not whether a unit stands there.
        RectPoint point = new RectPoint(cellPosition.X - 1, cellPosition.Y);
        if (dungeon.grid[point].walkable)
            pathablePointse.Add(point);
        point = new RectPoint(cellPosition.X + 1, cellPosition.Y);
        if (dungeon.grid[point].walkable)
            pathablePointse.Add(point);
        point = new RectPoint(cellPosition.X, cellPosition.Y - 1);
        if (dungeon.grid[point].walkable)
            pathablePointse.Add(point);
        point = new RectPoint(cellPosition.X, cellPosition.Y + 1);
        if (dungeon.grid[point].walkable)
            pathablePointse.Add(point);

        if (pathablePointse.Count > 0)
        {
            newPoint = pathablePointse[UnityEngine.Random.Range(0, pathablePointse.Count)];
            return true;
        }
        // With no walkable neighbour, the out value is (0,0) and the method returns false.
        newPoint = new RectPoint(0, 0);
        return false;
    }

    // 무작위로 움직입니다
    protected void MoveToAnyPath()
    {
        DungeonBuilder dungeon = GameplayManager.Instance.dungeon;
        List<RectPoint> pathablePointse = new List<RectPoint>();
        pathablePointse.Add(new RectPoint(cellPosition.X - 1, cellPosition.Y));
        pathablePointse.Add(new RectPoint(cellPosition.X + 1, cellPosition.Y));
        pathablePointse.Add(new RectPoint(cellPosition.X, cellPosition.Y - 1));
        pathablePointse.Add(new RectPoint(cellPosition.X, cellPosition.Y + 1));

        List<DungeonCell> pathableCells = new List<DungeonCell>();
        foreach (RectPoint pathablePoints in pathablePointse)
        {
            DungeonCell pathableCell = dungeon.grid[pathablePoints];
            // A neighbour qualifies only if it is walkable and has no unit on it.
            if (pathableCell.walkable && !pathableCell.HasUnit())
                pathableCells.Add(pathableCell);
        }

        if (pathableCells.Count == 0)
        {
            // With nowhere to go, the turn passes at once.
            GameplayManager.Instance.NextTurn(0f);
        }
        else
        {
            DungeonCell cell = pathableCells[UnityEngine.Random.Range(0, pathableCells.Count)];
            transform.DOMove(cell.transform.position, GameContants.GetValueConstant(GameContants.Values.UNIT_MOVE_TIME))
                .OnComplete(() =>
                {
                    // Occupancy moves only after the tween completes: the old cell is freed, the
                    // new coordinate is looked up from the cell's world position, that cell is
                    // claimed, and then the turn passes.
                    dungeon.grid[cellPosition].unit = null;
                    dungeon.grid[cellPosition].walkable = true;
                    cellPosition = dungeon.map[cell.transform.position];
                    dungeon.grid[cellPosition].unit = this;
                    dungeon.grid[cellPosition].walkable = false;

                    idle = true;
                    GameplayManager.Instance.NextTurn(0f);
                });
        }
    }
    #endregion

    #region override
    protected virtual PointList<RectPoint> GetClosetTargetPaths(List<Unit> units)
    {
        return new PointList<RectPoint>();
    }

    #endregion

    protected virtual void UpdateFindTarget()
    {
    }

    protected virtual void UpdateAttack()
    {
    }

    protected virtual void UpdateIdle()
    {
    }

    public virtual void NextTurn()
    {
    }

    protected virtual float CastBeforeAttackPassive()
    {
        // Each castable passive gets its own sequence and fires at the running delay, which starts
        // at 0.01 and grows by the passive's castTime. With castTimes 0.5 and 0.3, they fire at
        // 0.01 and 0.51, and 0.81 is returned, so the caller can wait for the last one.
        float delay = 0.01f;
        for (int passiveIdx = 0; passiveIdx != beforeAttackPassives.Count; passiveIdx++)
        {
            Passive passive = beforeAttackPassives[passiveIdx];
            if (!passive.CanCast())
                continue;
            Sequence s = DOTween.Sequence();

            s.AppendCallback(() =>
            {
                // Before-attack passives are cast with a null target list.
                passive.Cast(null);
            });
            s.SetDelay(delay);
            s.Play();

            delay += passive.castTime;
        }
        return delay;
    }

    public virtual float CastAfterAttackPassive()
    {
        foreach (OvertimeDebuff debuff in overtimeDebuffList)
        {
            // Overtime debuffs advance once per call; no delay is added.
            debuff.UpdateNextTurn();
        }

        return 0.0f;
    }

    // called before get damage
    protected virtual float CastBeforeGotAttackedPassive()
    {
        return 0.0f;
    }

    public virtual void UpdateHpHUD()
    {
    }

    public bool CanEvade()
    {
        // Range(1, 101) rolls 1–100, so an evasion of 30 succeeds on 30 of 100 rolls, and 0 never
        // succeeds.
        return UnityEngine.Random.Range(1, 101) <= currentStats.evasionChance.Current;
    }

    // called when next round
    public virtual void ResetPassive()
    {
        // #1. item effect
        foreach (var item in beforeAttackPassives)
        {
            item.Reset();
        }

        foreach (var item in afterGotAttackedPassives)
        {
            item.Reset();
        }

        foreach (var item in avoidPassives)
        {
            item.Reset();
        }
    }

    public void KillMySelf()
    {
        // Health is set to zero first, so IsDead turns true once OnDie has cleared immortality.
        currentStats.health.Set(0f, 0f);
        OnDie();
    }
}
