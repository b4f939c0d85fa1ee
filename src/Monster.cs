/*
 * Runs an enemy's turn on the dungeon grid. After any pre-attack passive delay, it attacks targets
 * in range or steps one cell along an A* path toward the nearest reachable hero, then hands the
 * turn back to GameplayManager. Moves and deaths keep cell occupancy in sync through each cell's
 * walkable flag and unit reference. Stats come from UnitStatsGenerator for the monster's type
 * string and level, and four boss type strings gate the health label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Gamelogic.Grids;
using UnityEngine;
using UnityEngine.UI;
 
public class Monster : Unit
{
    public enum MonsterType
    {
        Weak, Normal, MiniBoss, Boss
    }

    /// <summary>
    /// Compared as a string against the GameContants monster type values; it also selects the stat
    /// table in Init and the gold drop in OnDie.
    /// </summary>
    public string monsterType;

    /// <summary>
    /// Stays null for non-boss monsters because SetHpText stores it only for the four boss types.
    /// </summary>
    private Text hpText;

    public override void Init(int level, Stats additionalStats)
    {
        base.Init(level, additionalStats);
        Stats stats = UnitStatsGenerator.GetStatsForUnit(monsterType, level);
        
        // A fresh Stats replaces whatever base.Init put into currentStats, so the unit ends up
        // with only the generated stats for its type and level.
        currentStats = new Stats();
        currentStats.Add(stats);
    }

    void Update()
    {
        // Runs every frame, but only the boss and mini-boss types rewrite their label, as current
        // over max health, for example 35/120.
        if (monsterType.Equals(GameContants.MonsterType.MeleeBoss.Value) || 
            monsterType.Equals(GameContants.MonsterType.RangeBoss.Value)||
            monsterType.Equals(GameContants.MonsterType.MiniMeleeBoss.Value)||
            monsterType.Equals(GameContants.MonsterType.MiniRangeBoss.Value))
        {
            if (hpText != null)
            {
                hpText.text = string.Format("{0}/{1}", currentStats.health.Current, currentStats.health.Max);
            }
        }
    }

    public void SetHpText(Text hpText)
    {
        if (monsterType.Equals(GameContants.MonsterType.MeleeBoss.Value) ||
            monsterType.Equals(GameContants.MonsterType.RangeBoss.Value) ||
            monsterType.Equals(GameContants.MonsterType.MiniMeleeBoss.Value) ||
            monsterType.Equals(GameContants.MonsterType.MiniRangeBoss.Value))
        {
            this.hpText = hpText;
        }
    }

    public bool IsBoss()
    {
        return monsterType.Equals(GameContants.MonsterType.MeleeBoss.Value) || 
            monsterType.Equals(GameContants.MonsterType.RangeBoss.Value) ||
            monsterType.Equals(GameContants.MonsterType.MiniMeleeBoss.Value)||
            monsterType.Equals(GameContants.MonsterType.MiniRangeBoss.Value);
    }

    public override void OnDie()
    {
        base.OnDie();

        DungeonBuilder dungeon = GameplayManager.Instance.dungeon;
        dungeon.grid[cellPosition].walkable = true;
        dungeon.grid[cellPosition].unit = null;

        FadeOut();
        GameplayManager.Instance.DropExp(level);
        GameplayManager.Instance.DropGold(monsterType);
        GameplayManager.Instance.OnNotifiedMonsterDie(this);
    }

    public void MoveToHero()
    {
    }

    protected override void UpdateFindTarget()
    {
    }

    protected override PointList<RectPoint> GetClosetTargetPaths(List<Unit> units)
    {
        List<PointList<RectPoint>> paths = new List<PointList<RectPoint>>();
        DungeonBuilder dungeon = GameplayManager.Instance.dungeon;
        
        foreach (Unit unit in units)
        {
            if (unit.IsDead())
            {
                continue;
            }
            
            // Uses Euclidean distance as both step cost and heuristic and only walkable cells; a
            // null result means that target is unreachable, and it is skipped.
            IEnumerable<RectPoint> path = 
                Algorithms.AStar(
                    dungeon.grid, 
                    cellPosition, 
                    unit.cellPosition,
                    EuclideanDistance,
                    c => c.walkable, 
                    EuclideanDistance
                );
            if (path != null)
            {
                paths.Add(path.ToPointList());
            }
        }

        PointList<RectPoint> bestPath;
        // With no reachable hero, this falls back to a single cell from GetAnyPath, or returns
        // null when even that fails, which FindTarget treats as passing the turn.
        if (paths.Count == 0)
        {
            bestPath = new PointList<RectPoint>();
            RectPoint anyPath;
            if (GetAnyPath(out anyPath))
            {
                bestPath.Add(anyPath);
            }
            else
            {
                return null;
            }
        }
        else
        {
            bestPath = paths[0];
            foreach (PointList<RectPoint> path in paths)
            {
                if (bestPath.Count > path.Count)
                {
                    bestPath = path;
                }
            }

            if (bestPath != null)
            {
                // Drops the first point and, if more than one remains, the last, leaving only the
                // cells to walk: a four-point path becomes two points, while a two-point path
                // keeps its last point.
                bestPath.RemoveAt(0);
                if (bestPath.Count > 1) bestPath.RemoveAt(bestPath.Count - 1);               
            }   
            else
            {
                RectPoint anyPath;
                if (GetAnyPath(out anyPath))
                {
                    bestPath.Add(anyPath);
                }
            }
        }
        
        return bestPath;
    }

    /// <summary>
    /// Moves at most one cell per call, and every branch ends by calling GameplayManager.NextTurn,
    /// the moving branch only after its tween completes.
    /// </summary>
    protected void FindTarget()
    {
        List<Hero> heroes = GameplayManager.Instance.heroes;
        PointList<RectPoint> path = GetClosetTargetPaths(heroes.Cast<Unit>().ToList());
        
        if (path == null)
        {
            GameplayManager.Instance.NextTurn();
        }
        else if (path.Count > 0)
        {
            state = UnitState.Move;
            DungeonBuilder dungeon = GameplayManager.Instance.dungeon;
            RectPoint nextPathPos = path[0];
            var nextPathCell = dungeon.grid[nextPathPos];

            float unitMoveTime = GameContants.GetValueConstant(GameContants.Values.UNIT_MOVE_TIME);
            // The turn is handed on only inside OnComplete, so the next unit does not act until
            // this move has finished.
            transform.DOMove(nextPathCell.transform.position, unitMoveTime).OnComplete(() =>
            {
                dungeon.grid[cellPosition].unit = null;
                dungeon.grid[cellPosition].walkable = true;

                // The grid point is recovered from the destination's world position through
                // dungeon.map, and the old cell is released before the new one is claimed.
                cellPosition = dungeon.map[nextPathCell.transform.position];

                dungeon.grid[cellPosition].unit = this;
                dungeon.grid[cellPosition].walkable = false;

                GameplayManager.Instance.NextTurn();
            });
        }
        else
        {
            GameplayManager.Instance.NextTurn();
        }
    }

    public override void NextTurn()
    {
        float attackDelay = CastBeforeAttackPassive();
        
        DOTween.Sequence().AppendCallback(() =>
        {
            // Death is checked inside the delayed callback, so a monster that died before the
            // callback runs just passes the turn.
            if (IsDead())
            {
                GameplayManager.Instance.NextTurn();
                return;
            }
            
            List<Unit> attackTargets = attack.HasTargetInsideRange();
            if (attackTargets.Count > 0)
            {
                attack.AttackTarget(attackTargets);
            }
            else
            {
                FindTarget();
            }
            
        }).SetDelay(attackDelay);
    }
}
