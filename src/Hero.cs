/*
 * Runs a hero through a turn-based dungeon: each turn it attacks a monster in range, steps one
 * cell along an A* path toward the nearest reachable living monster, or, once every monster is
 * dead, steps toward the exit, then hands control back through GameplayManager.NextTurn. Grid
 * occupancy is shared state that every move keeps in step: it clears the unit on the old
 * DungeonCell, updates cellPosition and registers itself on the new cell, usually inside a DOTween
 * completion callback. Init stacks level, equipment and skill stats onto currentStats and
 * snapshots the result. HUD, free-buff, universe-aura and warp effects are switched on arrival,
 * exit, death and reset, and a separate routine moves the hero to a random free neighbour in the
 * castle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Gamelogic.Grids;
using UnityEngine;
using DG.Tweening;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Point = Gamelogic.Grids.RectPoint;

public class Hero : Unit {

    /// <summary>
    /// Read by UpdateSwipe to turn a swipe gesture into one of the four orthogonal neighbours of
    /// the current cell.
    /// </summary>
    public SwipeDetector swipeDetector;

    [SerializeField]
    GameObject freeBuffEffect;

    [HideInInspector]
    public HeroHUD hud;

    [HideInInspector]
    public bool atExitPoint;

    [HideInInspector]
    public string heroClass;

    [HideInInspector]
    public int castleIndex;

    [SerializeField]
    GameObject warpEffect;

    /// <summary>
    /// Turns left before the priest heal is ready. ResetPriestHealCooldown sets it to 3, and
    /// NextTurn lowers it by one per turn while monsters remain, clamped at 0: 3, 2, 1, 0, then it
    /// stays at 0.
    /// </summary>
    int priestHealCooldown;

    string heroName;

    /// <summary>
    /// A negative x means no touch is in progress, so UpdateTouch ignores an Ended phase that has
    /// no matching Began.
    /// </summary>
    Vector2 touchOrigin = -Vector2.one;

    /// <summary>
    /// Checked by UpdateTouch. Move clears it as soon as a step starts.
    /// </summary>
    [HideInInspector]
    public bool canTouch = true;
    /// <summary>
    /// Gates only the click-to-hire handling in OnMouseOver.
    /// </summary>
    bool enableTouch = true;

    /// <summary>
    /// Cached copy of the saved game's free-buff availability, so OnArrivedToNewDungeon can restore
    /// the effect without reading the save again.
    /// </summary>
    bool hasFreeBuff;

    /// <summary>
    /// Taken at the end of Init, after equipment and skill stats have been added.
    /// </summary>
    Stats originalStats;

    public void SetEnableTouch(bool enable){
        enableTouch = enable;
    }

    public void SetHeroName(string heroName){
        this.heroName = heroName;
    }

    public string GetHeroName(){
        return heroName;
    }

    public void SetEnableFreeBuff(bool enable){
        freeBuffEffect.SetActive(enable);
    }

    public void SetEnableWarpEffect(bool enable){
        warpEffect.SetActive(enable);
    }


    protected virtual void ApplyStatFromSkill(){
        
    }

    /// <summary>
    /// Universe 1 forces the aura off whatever the argument says. The null check lets heroes
    /// without an aura call this safely from every state change.
    /// </summary>
    public void SetEnableUniverseAura(bool enable){
		int universe = GameDataManager.Instance.GetNewSavedGame().currentUniverse;
		if(universe == 1){
			enable = false;
		}
		if(universeAura != null){
        	universeAura.gameObject.SetActive (enable);
		}
    }

    public void SetHUD(HeroHUD hud){
        this.hud = hud;
        UpdateHUD();
    }

    public void RefreshFreeBuff(){
        hasFreeBuff = GameDataManager.Instance.GetNewSavedGame().IsFreeBuffAvailable();
        this.SetEnableFreeBuff(hasFreeBuff);
    }

    public HeroData GetHeroData(){
        return GameDataManager.Instance.GetNewSavedGame().GetHeroData(heroClass);
    }

    /// <summary>
    /// Any negative skill level counts as locked, and level 0 and above count as unlocked.
    /// </summary>
    public bool IsSkillUnlocked(int skillIndex){
        return GameDataManager.Instance.GetNewSavedGame()
        .GetHeroData(heroClass).GetSkillLevel(skillIndex) >= 0;
    }

    /// <summary>
    /// Order matters here. Base init runs first and adds the passed-in equipment stats, then class
    /// stats for this level and artifact stats are added on top, and health is refilled only after
    /// those additions so the maximum includes them. Skill stats are applied last, before the snapshot.
    /// </summary>
    public override void Init (int level, Stats additionalStats)
    {
        base.Init (level, additionalStats);
        Stats heroStats = UnitStatsGenerator.GetStatsForUnit(heroClass, level);
        currentStats.Add(heroStats);

        Stats artifactStats = ArtifactStatsGenerator.GenerateStats();
        currentStats.Add(artifactStats);
        priestHealCooldown = 0;

        //replace health with stats from this level
        float max = currentStats.health.Max;
        // Current health is set equal to the new maximum. For example, a class health of 100 plus
        // 20 from equipment starts the hero at 120/120.
        currentStats.health.Set(max, max);

        hasFreeBuff = GameDataManager.Instance.GetNewSavedGame().IsFreeBuffAvailable();
        freeBuffEffect.SetActive(hasFreeBuff);

        ApplyStatFromSkill();

        // Because it is built after ApplyStatFromSkill, the snapshot includes skill bonuses but
        // not stats added later through ApplyStatsFromEquipment or AddRuneStats.
        this.originalStats = new Stats();
        originalStats.Set(currentStats);
    }
        
    public void ResetPriestHealCooldown(){
        priestHealCooldown = 3;
    }

    public int GetCurrentPriestHealCooldown(){
        return priestHealCooldown;
    }
    public virtual void OnArrivedToNewDungeon(){
        SetEnableHud(true);
        SetEnableFreeBuff(hasFreeBuff);
        SetEnableUniverseAura(true);
        SetEnableWarpEffect(false);

        // The near-instant tween brings the scale back to 1.3, undoing the shrink to 0 done by
        // WarpToNextLevel.
        transform.DOScale(1.3f, 0.01f);
    }

    public virtual void OnMovedToNewDungeon(){
        SetEnableHud(false);
    }

    public void ApplyStatsFromEquipment(Stats stats){
        currentStats.Add(stats);        
    }

    public virtual Stats GetStatsFromPassiveSkill(){
        return new Stats();
    }

    public virtual void ApplyBonusStatsToPartyMember(List<Hero> heroes){
    }

    public virtual void OnReceivedGotAttacked(){

    }

    /// <summary>
    /// Only a negative amount notifies GameplayManager of an attack, so positive amounts change
    /// health without that notification.
    /// </summary>
    public override int ModifyHealth (float damage)
    {
        int dmg = base.ModifyHealth (damage);
        if(damage < 0){
            GameplayManager.Instance.OnNotifiedHeroGotAttack();
        }
        return dmg;
    }
    
    /// <summary>
    /// Unlike ModifyHealth, this notifies GameplayManager on every call, whatever the amount.
    /// </summary>
    public override int ApplyDamage (float damage)
    {
        int dmg = base.ApplyDamage (damage);
        GameplayManager.Instance.OnNotifiedHeroGotAttack();
        return dmg;
    }

    /// <summary>
    /// Integer division by 10, clamped to 0..9: level 37 gives 3, and level 120 gives 12, which
    /// clamps to 9.
    /// </summary>
    public int GetSkillLevel(){
        return Mathf.Clamp(level/10, 0, 9);
    }

    public void Enable(){
    }

    /// <summary>
    /// Unity calls this every frame the cursor is over the hero's collider. A click counts only on
    /// the press frame and only when the pointer is not over a UI element, which keeps UI buttons
    /// from also opening the hire panel.
    /// </summary>
    void OnMouseOver(){
        if(!enableTouch)return;

        if(!EventSystem.current.IsPointerOverGameObject() && Input.GetMouseButtonDown(0)){ 
            Debug.Log("touch: " + gameObject.name);   

            GameManager.Instance.GetCurrentScreen<PartyScreen>().ShowHirePanel(this);
        }
    }

    public void AddRuneStats(Stats runeStats){
        currentStats.Add(runeStats);
    }

    public virtual void LevelUp(){

    }

    /// <summary>
    /// Swipe up means +Y. A swipe of None, or any unmatched value, returns the current cell, so the
    /// caller sees no movement.
    /// </summary>
    Point UpdateSwipe(){
        SwipeDetector.SwipeDirection swipe = swipeDetector.GetSwipeDirection();
        switch(swipe){
            case SwipeDetector.SwipeDirection.Up:
                return new Point(cellPosition.X, cellPosition.Y + 1);
            case SwipeDetector.SwipeDirection.Down:
                return new Point(cellPosition.X, cellPosition.Y - 1);
            case SwipeDetector.SwipeDirection.Left:
                return new Point(cellPosition.X - 1, cellPosition.Y);
            case SwipeDetector.SwipeDirection.Right:
                return new Point(cellPosition.X + 1, cellPosition.Y);
            case SwipeDetector.SwipeDirection.None:
                return cellPosition;
        }

        return cellPosition;
    }

    /// <summary>
    /// The mouse-release position is converted to world space, then to a grid point through
    /// dungeon.map. When nothing was released this frame it returns false with (0,0), so callers
    /// must check the result, because (0,0) can be a real cell.
    /// </summary>
    bool UpdateClick(out Point selectedPoint){
        if(Input.GetMouseButtonUp(0)){
            Vector3 clickPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            DungeonBuilder dungeon = GameplayManager.Instance.dungeon;
            selectedPoint = dungeon.map[clickPosition];
            return true;
        }

        selectedPoint = new Point(0, 0);
        return false;
    }

    public void ShowExitPoint(){
        DungeonBuilder dungeon = GameplayManager.Instance.dungeon;
        Point exitPoint = dungeon.exitPoint;

        List<Point> exitPoints = new List<Point>();
        exitPoints.Add(new Point(exitPoint.X, exitPoint.Y));
    }

    void UpdateTouchInCastle(){
        if(Input.touchCount > 0){
            Touch touch = Input.touches[0];
            if(touch.phase == TouchPhase.Ended){ 
                Debug.Log("touch: " + gameObject.name);
            }
        }
    }

    /// <summary>
    /// At most one arrow key is read per frame, in the order up, down, left, right. MoveHero is
    /// called every frame, with (0,0) when no key was pressed.
    /// </summary>
    void UpdateKeyBoard(){
        int x = 0;
        int y = 0;
        if(Input.GetKeyDown(KeyCode.UpArrow)){
            y = 1;
        }
        else if(Input.GetKeyDown(KeyCode.DownArrow)){
            y = -1;
        }
        else if(Input.GetKeyDown(KeyCode.LeftArrow)){
            x = -1;
        }
        else if(Input.GetKeyDown(KeyCode.RightArrow)){
            x = 1;
        }

        MoveHero(x, y);
    }

    /// <summary>
    /// A swipe is measured from Began to Ended, and origin x is reset to -1 right after use. The
    /// larger axis wins, and it must move at least 50 pixels: a delta of (80, -30) gives destX 1,
    /// while (40, 10) gives nothing.
    /// </summary>
    void UpdateTouch(){
        if(!canTouch)return;
        
        if (Input.touchCount > 0) {
            Touch touch = Input.touches[0];
            if(touch.phase == TouchPhase.Began){
                this.touchOrigin = touch.position;
            }
            else if(touch.phase == TouchPhase.Ended && touchOrigin.x >= 0){
                Vector2 touchEnd = touch.position;
                float x = touchEnd.x - touchOrigin.x;
                float y = touchEnd.y - touchOrigin.y;
                this.touchOrigin.x = -1;

                int destX = 0;
                int destY = 0;
                if(Mathf.Abs(x) > Mathf.Abs(y)){
                    if(x >= 50){
                        destX = 1;
                    }
                    else if(x <= -50){
                        destX = -1;
                    }
                }
                else {
                    if(y >= 50){
                        destY = 1;
                    }
                    else if(y <= -50){
                        destY = -1;
                    }
                }
            }
        }        
    }

    /// <summary>
    /// Idle is only a passing state here. It works out the movable and attackable points, then
    /// becomes Attack when any attackable point exists and Move otherwise. With no monsters left,
    /// the cell just below the exit (Y - 1) is added as a movable point.
    /// </summary>
    public void ChangeState(UnitState state){
        this.state = state;
        DungeonBuilder dungeon = GameplayManager.Instance.dungeon;
        dungeon.ResetColoredGrids();
        if(state == UnitState.Idle){
            movablePoints = GetMovablePoints();
            if(GameplayManager.Instance.monsters.Count == 0){
                Point exitPoint = dungeon.exitPoint;
                movablePoints.Add(new Point(exitPoint.X, exitPoint.Y - 1));               
            }

            attackablePoints = attack.GetAttackablePoints();
            if(this.attackablePoints.Count == 0){
                this.state = UnitState.Move;
            }
            else {
                this.state = UnitState.Attack;
            }            
        }
    }

    /// <summary>
    /// The occupancy update and the choice between next dungeon and next turn are appended to the
    /// sequence before it is handed to MoveToPoints. State and grid colouring are reset
    /// immediately, not when the animation ends.
    /// </summary>
    public void MoveToPoint(Point selectedPoint){
        PointList<Point> paths = GetPaths(selectedPoint);
        DungeonBuilder dungeon = GameplayManager.Instance.dungeon;

        Sequence s = DOTween.Sequence();
        s.AppendCallback(() => {
            dungeon.grid[cellPosition].unit = null;
            cellPosition = paths[paths.Count - 1];
            dungeon.grid[cellPosition].unit = this;
            
			if(cellPosition.X == dungeon.exitPoint.X && cellPosition.Y == dungeon.exitPoint.Y){	
                GameplayManager.Instance.NextDungeon();
            }
			else{
				GameplayManager.Instance.NextTurn(0f);
			}

        });
        state = UnitState.Idle;

        dungeon.ResetColoredGrids();
        MoveToPoints(paths, s);

    }

    /// <summary>
    /// A* runs over walkable cells with Euclidean heuristic and cost. A null result becomes an
    /// empty list, so callers can rely on Count. Callers treat index 0 as the current cell.
    /// </summary>
    public PointList<Point> GetPathToExitPoint(){
        DungeonBuilder dungeon = GameplayManager.Instance.dungeon;
        Point exitPoint = dungeon.exitPoint;
        IEnumerable<Point> paths = dungeon.grid.AStar(cellPosition, 
            new Point(exitPoint.X, exitPoint.Y), 
            Unit.EuclideanDistance, 
            c => c.walkable, 
            Unit.EuclideanDistance
            );          

        PointList<Point> pointList = new PointList<Point>();
        if(paths != null){
            pointList = paths.ToPointList();
            Debug.Log("paths != null: " + pointList.Count);
        }
        else {
            Debug.Log("paths == null");
        }  
        return pointList;      
    }

    /// <summary>
    /// Same search as GetPathToExitPoint but toward any chosen point, and the result is converted
    /// to a list; with no path it holds just the current cell, so the hero stays put.
    /// </summary>
    public PointList<Point> GetPaths(Point selectedPoint){
        Debug.Log("move to: " + selectedPoint);
        DungeonBuilder dungeon = GameplayManager.Instance.dungeon;
        IEnumerable<Point> paths = dungeon.grid.AStar(cellPosition, 
            selectedPoint, 
            Unit.EuclideanDistance, 
            c => c.walkable, 
            Unit.EuclideanDistance
            );   
        return paths != null ? paths.ToPointList() : new PointList<Point> { cellPosition };
    }

    /// <summary>
    /// After the delay, it attacks the first attackable point if there is one. Otherwise it steps
    /// toward the exit: paths[1] is the first cell after the start, and a one-entry path moves to
    /// that single point.
    /// </summary>
    public void BeginTurn(float delay){
        Sequence s = DOTween.Sequence();
        s.AppendCallback(()=>{
            attackablePoints = attack.GetAttackablePoints();
            Debug.Log("attack: " + attackablePoints.Count);
            if(attackablePoints.Count > 0){
                PerformAttack(attack, attackablePoints[0]);
            }
            else if(attackablePoints.Count == 0){
                PointList<Point> paths = GetPathToExitPoint();
                if(paths.Count > 1){
                    Move(paths[1]);
                }
                else if(paths.Count == 1){
                    Move(paths[0]);
                }
            }
        });
        s.SetDelay(delay);
        s.Play();
        
    }

    /// <summary>
    /// Occupancy is swapped before the 0.12 s tween, so other units see the hero on the new cell at
    /// once. The turn advances, or the next dungeon loads if the step reached the exit, only when
    /// the tween completes. A missing cell or a cell that is not walkable leaves the hero where it
    /// is.
    /// </summary>
    public void Move(Point nextPoint){
        DungeonBuilder dungeon = GameplayManager.Instance.dungeon;
        DungeonCell cell = dungeon.grid[nextPoint];
        if(cell != null){
            if(cell.walkable){
                state = UnitState.Idle;
                RotateToMoveDirection(nextPoint);
                dungeon.grid[cellPosition].unit = null;
                dungeon.grid[nextPoint].unit = this;
                cellPosition = nextPoint;

                canTouch = false;
                dungeon.ResetColoredGrids();
                transform.DOMove(cell.transform.position, 0.12f).OnComplete(()=>{
					if(cellPosition.X == dungeon.exitPoint.X && cellPosition.Y == dungeon.exitPoint.Y){	
                        GameplayManager.Instance.NextDungeon();
                    }
                    else {
                        GameplayManager.Instance.NextTurn(0f);
                    }
                });                
            }

        }
    }

    void PerformAttack(Attack selectedAttack, Point selectedPoint){
    }

    public void MoveHero(int x, int y){
    }


    protected override void UpdateFindTarget ()
    {
    }
    protected override void UpdateAttack()
    {
    }

    
    /// <summary>
    /// After the base idle update, it heads for the exit when all monsters are dead, and otherwise
    /// switches to FindTarget.
    /// </summary>
    protected override void UpdateIdle ()
    {   
        base.UpdateIdle ();

        if(GameplayManager.Instance.AllMonsterDie()){
            MoveToExitPoint();
        }
        else {
            state = UnitState.FindTarget;
        }
    }

    /// <summary>
    /// The effects are switched at the start of the 0.85 s shrink to scale 0. atExitPoint and the
    /// exit check happen only when the shrink completes. OnArrivedToNewDungeon restores the scale.
    /// </summary>
    public void WarpToNextLevel(){
        transform.DOScale(0, 0.85f).SetEase(Ease.OutCirc).OnComplete(()=>{
            SetEnableWarpEffect(false);
            atExitPoint = true;

            GameplayManager.Instance.CheckHeroAtExitPoint();

        });
        SetEnableFreeBuff(false);
        SetEnableUniverseAura(false);
        SetEnableWarpEffect(true);
    }

    /// <summary>
    /// The path avoids obstacles but ignores other units. Every step tween is scheduled at once
    /// with a delay of i times the move time, so 4 points at 0.2 s finish after 0.8 s. cellPosition
    /// and grid occupancy are not updated here.
    /// </summary>
    public void MoveToExitPoint(){
        state = UnitState.None;
        DungeonBuilder dungeon = GameplayManager.Instance.dungeon;
        Point exitPoint = dungeon.exitPoint;

        Debug.Log("move to exit: " + gameObject.name);
        IEnumerable<Point> path = dungeon.grid.AStar(cellPosition, new Point(exitPoint.X, exitPoint.Y), Unit.EuclideanDistance, n => !(n.obstacle), Unit.EuclideanDistance);
        PointList<Point> paths = path.ToPointList();

        float delayTime = GameContants.GetValueConstant(GameContants.Values.UNIT_MOVE_TIME);
        for(int i = 0; i != paths.Count; ++i){
            Point point = paths[i];
            DungeonCell cell = dungeon.grid[point];
            transform.DOMove(cell.transform.position, delayTime).SetDelay(i * delayTime).OnComplete(()=>{
                if(point.X == dungeon.exitPoint.X && point.Y == dungeon.exitPoint.Y){
                }
            });
        }
    }


    /// <summary>
    /// Takes a single step per turn along a path that avoids obstacles and occupied cells. The
    /// start cell is dropped, and the last cell is also dropped while more than two remain, so the
    /// exit is entered only from next to it. For example, [start, a, b, c, exit] becomes [a, b, c]
    /// and the step goes to a, while [start, exit] becomes [exit] and the step reaches the exit.
    /// </summary>
    public  void MoveToExit(){
        List<PointList<Point>> paths = new List<PointList<Point>>();

        DungeonBuilder dungeon = GameplayManager.Instance.dungeon;

        Point exitPoint = dungeon.exitPoint;

            IEnumerable<Point> path = dungeon.grid.AStar(cellPosition, exitPoint, Unit.EuclideanDistance, n => !(n.obstacle) && !(n.HasUnit()), Unit.EuclideanDistance);
            if(path != null){
                paths.Add(path.ToPointList());

                // Only one path is ever added, so the shortest-path loop keeps that path.
                PointList<Point> smallestPoints = paths[0]; 
                foreach(PointList<Point> candidatePath in paths){
                    if(smallestPoints.Count > candidatePath.Count) {
                        smallestPoints = candidatePath;
                    }
                }  

                if(smallestPoints != null){
                    if(smallestPoints.Count > 1){
                        smallestPoints.RemoveAt(0);
                        if(smallestPoints.Count > 2){
                            smallestPoints.RemoveAt(smallestPoints.Count - 1);
                        }
                    }

                    if(smallestPoints.Count > 0){
                        state = UnitState.Move;
                        Point point = smallestPoints[0];
                        DungeonCell cell = dungeon.grid[point];
                        float delayTime = GameContants.GetValueConstant(GameContants.Values.UNIT_MOVE_TO_EXIT_TIME);
                        transform.DOMove(cell.transform.position, delayTime).OnComplete(()=>{
                                dungeon.grid[cellPosition].unit = null;
                                cellPosition = point;
                                dungeon.grid[cellPosition].unit = this;

                                // On reaching the exit the hero fades out and hides its effects.
                                // It also clears its own cell, freeing the exit for the next hero
                                // before GameplayManager checks who has arrived. NextTurn still
                                // runs afterwards.
                                if(cellPosition == exitPoint){
                                    FadeOut();
                                    SetEnableFreeBuff(false);
                                    SetEnableUniverseAura(false);

                                    atExitPoint = true;
                                    dungeon.grid[cellPosition].unit = null;
                                    GameplayManager.Instance.CheckHeroAtExitPoint();
                                }

                                GameplayManager.Instance.NextTurn(0f);
                        });

                    }
                    else {
                        GameplayManager.Instance.NextTurn(0f);
                    }

                }
                else {
                    GameplayManager.Instance.NextTurn(0f);
                }
            }
            else {
                GameplayManager.Instance.NextTurn(0f);
            }
    }
    
    /// <summary>
    /// Searches toward every living target. Cells holding a Hero block the path, but monster cells
    /// do not, so the target's own cell can be reached. The shortest list wins, with ties keeping
    /// the earliest. The start cell is removed, and the target cell too when more than one point
    /// remains: [start, a, b, monster] becomes [a, b]. Returns null when no target is reachable.
    /// </summary>
    override protected PointList<Point> GetClosetTargetPaths(List<Unit> units){
		List<PointList<Point>> paths = new List<PointList<Point>>();
		DungeonBuilder dungeon = GameplayManager.Instance.dungeon;
		foreach(Unit target in units){
			if(target.IsDead())continue;
			IEnumerable<Point> path = dungeon.grid.AStar(cellPosition, target.cellPosition, Unit.EuclideanDistance, n => !(n.obstacle) && !(n.GetUnit() as Hero), Unit.EuclideanDistance);
			if(path != null){
				paths.Add(path.ToPointList());
			}
		}
		if(paths.Count == 0){
			return null;
		}
		PointList<Point> shortestPath = paths[0]; 
		foreach(PointList<Point> candidatePath in paths){
			if(shortestPath.Count > candidatePath.Count){
				shortestPath = candidatePath;
			}
		}	

        if(shortestPath != null){
            shortestPath.RemoveAt(0);
            if(shortestPath.Count > 1){
                shortestPath.RemoveAt(shortestPath.Count - 1);
            }            
        }
        else {
            return null;
        }

		return shortestPath;
	}

    /// <summary>
    /// A null or empty path falls back to MoveToAnyPath. Otherwise the hero tweens to the first
    /// point, and occupancy is updated and the turn passed only on completion.
    /// </summary>
    protected void FindTarget(){
        List<Unit> monsters = GameplayManager.Instance.monsters.Cast<Unit>().ToList();

        // move To Target
        PointList<Point> bestPath = GetClosetTargetPaths(monsters);
        if(bestPath == null){
            MoveToAnyPath();
        }
        else if(bestPath.Count > 0){
            state = UnitState.Move;
            DungeonBuilder dungeon = GameplayManager.Instance.dungeon;
            Point point = bestPath[0];
            DungeonCell cell = dungeon.grid[point];

            float delayTime = GameContants.GetValueConstant(GameContants.Values.UNIT_MOVE_TIME);
            transform.DOMove(cell.transform.position, delayTime).OnComplete(()=>{
                dungeon.grid[cellPosition].unit = null;
                cellPosition = point;
                dungeon.grid[cellPosition].unit = this;

                GameplayManager.Instance.NextTurn(0f);
            });
        }
        else {
            MoveToAnyPath();
        }
    }

    /// <summary>
    /// While monsters remain, the heal cooldown ticks down. A hero that cannot perform only ticks
    /// each Stopable and passes the turn. Otherwise the before-attack passives run, and the delay
    /// they return postpones the attack or target search. Once all monsters are dead, the Stopables
    /// are reset and the hero walks to the exit, or just passes the turn if it is already there.
    /// </summary>
    public override void NextTurn(){
        if(!GameplayManager.Instance.IsAllMonsterDied()){
			priestHealCooldown--;
			if(priestHealCooldown <= 0){
				priestHealCooldown = 0;
			}

            if(!CanPerform()){

                foreach(Stopable stopable in stopableList){
                    stopable.Tick();
                }

                GameplayManager.Instance.NextTurn(0f);
                return;
            }

            float delayTurnTime = CastBeforeAttackPassive();
            Sequence s = DOTween.Sequence();
            s.AppendCallback(()=>{
                List<Unit> targetsInRange = attack.HasTargetInsideRange();
                if(targetsInRange.Count > 0){
                    attack.AttackTarget(targetsInRange);
                }
                else {
                    // unit move
                    FindTarget();                
                }
            });

            s.SetDelay(delayTurnTime);
            s.Play();

        }
        else {
            foreach(Stopable stopable in stopableList){
                stopable.Reset();
            }
            // go to exit
            if(!atExitPoint){
                MoveToExit();
            }
            else {
                GameplayManager.Instance.NextTurn(0f);
            }
        }
    }

    public void UpdateHUD(){
    }

    /// <summary>
    /// Assumes hud was assigned through SetHUD; unlike SetEnableHud, there is no null check here.
    /// </summary>
    public override void UpdateHpHUD(){
        hud.UpdateHp(GetCurrentStats());
    }

    public void SetEnableHud(bool enable){
        if(hud != null){
            hud.SetEnable(enable);
        }
    }

    public void UpdateExpHUD(){

    }

    public override void FadeIn(){
        base.FadeIn();
    }

    public override void FadeOut(){
        base.FadeOut();
    }

    /// <summary>
    /// Undoes death and exit effects for a fresh run. SetUpdate(true) runs the fade on unscaled
    /// time, so it still plays while the time scale is zero.
    /// </summary>
    public virtual void OnReset(){
        ClearPassiveSkills();
        RefreshFreeBuff();
        SetCanPerform(true);
        SetEnableUniverseAura(true);
        GetComponent<SpriteRenderer>().material.DOFade(1.0f, 0.15f).SetUpdate(true);
    }

    /// <summary>
    /// Mirrors OnReset: fades the sprite out on unscaled time and turns off the stone effect
    /// component when one is attached.
    /// </summary>
    public override void OnDie(){
        base.OnDie();
        SetEnableFreeBuff(false);
        SetEnableUniverseAura(false);
        GetComponent<SpriteRenderer>().material.DOFade(0f, 0.15f).SetUpdate(true);

        if(GetComponent<_2dxFX_StoneFX>() != null){
            GetComponent<_2dxFX_StoneFX>().enabled = false;
        }
    }

    /// <summary>
    /// Every passive list is restored: next-turn, before-attack, after-got-attacked and avoid.
    /// </summary>
    public void RestoreStatsFromPassive(){
        foreach(Passive p in nextTurnPassives){
            p.RestoreStats();
        }

        foreach(Passive p in beforeAttackPassives){
            p.RestoreStats();
        }

        foreach(PassiveAfterGotAttacked p in afterGotAttackedPassives){
            p.RestoreStats();
        }

        foreach(Passive p in avoidPassives){
            p.RestoreStats();
        }
    }

    /// <summary>
    /// Only the four orthogonal neighbours that are walkable and unoccupied are candidates, and one
    /// is picked at random. When the move completes, the old cell is made walkable again and the
    /// new one is marked unwalkable, so other castle wanderers never pick a cell a hero is standing
    /// on. castle.map turns the cell's world position back into a grid point.
    /// </summary>
    public void MoveInCastle(CastleBuilder castle, float moveTime){
            List<Point> aroundPoints = new List<Point>();
            aroundPoints.Add(new Point(cellPosition.X - 1, cellPosition.Y));
            aroundPoints.Add(new Point(cellPosition.X + 1, cellPosition.Y));
            aroundPoints.Add(new Point(cellPosition.X, cellPosition.Y - 1));
            aroundPoints.Add(new Point(cellPosition.X, cellPosition.Y + 1));
            
            List<DungeonCell> walkableCells = new List<DungeonCell>();
            
            foreach(Point aroundPoint in aroundPoints){
                DungeonCell cell = castle.grid[aroundPoint];
                if(cell.walkable && !cell.HasUnit()){
                    walkableCells.Add(cell);
                }
            }

            if(walkableCells.Count > 0){
                DungeonCell cell = walkableCells[UnityEngine.Random.Range(0, walkableCells.Count)];

                transform.DOMove(cell.transform.position, moveTime).OnComplete(()=>{
                    castle.grid[cellPosition].unit = null;
                    castle.grid[cellPosition].walkable = true;
                    cellPosition = castle.map[cell.transform.position];
                    castle.grid[cellPosition].unit = this;
                    castle.grid[cellPosition].walkable = false;
                });
            }
    }
}
