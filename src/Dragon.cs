/*
 * Drives a dragon enemy on a grid map whose cells are indexed as row * columns + column. Init
 * reads the skill's damage and reach for the dragon's power level, builds an A* graph and, on
 * defence maps, the tower area; then StartRunEnemy waits a random 3.2 to 4.5 seconds before
 * enabling movement. Each FixedUpdate recomputes the current cell, handles spider traps and bomb
 * reversals, picks a next cell when isChangeDirectionByGoal is set and calls Move, which runs
 * ActionEnemy once the dragon is within one physics step of that cell. ActionEnemy may start a
 * straight fire breath through EnforceAttack and the AttackSkill and FinishSkill coroutines. While
 * isDoingAttack is set, movement stops until FinishSkill clears it and asks for a new path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dragon : Enemy {

	/// <summary>
	/// Number of cells the current breath reaches along dirAttack, where 0 means no attack;
	/// ActionEnemy resets it on every call.
	/// </summary>
	public int numberCellAttack =0;
	/// <summary>
	/// Set by EnforceAttack and cleared 1.8 seconds later by FinishSkill; while it is true,
	/// FixedUpdate and Move skip all movement.
	/// </summary>
	public bool isDoingAttack = false;
	/// <summary>
	/// Cell being hit in the current AttackSkill iteration; IsCastle also reads it.
	/// </summary>
	int tempCellDistroy = 0;
	Quaternion rotationPlayer;
	bool isAttackSkill = false;
	/// <summary>
	/// Reach of the breath in cells; PlayerInZoneAttack compares the row or column distance against
	/// it, and SetInfoAI sets it for each AI level.
	/// </summary>
	public int sizeAttack = 3;
	/// <summary>
	/// Chances used by ActionEnemy; the tower one is compared with Random.Range(0, 100), so a value
	/// of 15 means 15 draws out of 100 try the tower.
	/// </summary>
	int percentageAttackPlayer = 100;
	int percentageAttackElement = 100;
	int percentageAttackTower = 100;
	/// <summary>
	/// Cached waits reused for every breath; both coroutines start together, so damage lands 0.8
	/// seconds after the attack starts and movement resumes at 1.8 seconds.
	/// </summary>
	WaitForSeconds timeFinshSkill = new WaitForSeconds(1.8f);
	WaitForSeconds timeAttackSkill = new WaitForSeconds(0.8f);
	float timeStartAttack = 2;
	int indexXPlayer = -1;
	int indexYPlayer = -1;
	Vector3 tempVector3 = Vector3.zero;
	/// <summary>
	/// Four-slot buffer handed to DragonHelper.GetDirectionAttack on each call.
	/// </summary>
	int[] arrayNeighboorRamdom = new int[] { -1, -1, -1, -1 };
	/// <summary>
	/// Breath direction: 0 is the previous row (index minus columns), 1 the next row, 2 the next
	/// column, 3 the previous column, and -1 is none.
	/// </summary>
	int dirAttack = -1;
	//Skill data
	float skill_dmg = 1000;
	int skill_Length = 3;
	/// <summary>
	/// Tower bounds stored as {row + 1, row, column + 1, column} of mapControl.indexTowerPlayer;
	/// filled only on defence maps when isAttackTower is set.
	/// </summary>
	public int[] areaAttackTower ;
	/// <summary>
	/// Keeps one breath from damaging the tower more than once when several hit cells belong to it;
	/// reset after the loop.
	/// </summary>
	bool isDamgeTower = false;
	public Image imgHP;
	//define function 
	public override void Init ()
	{
		EnemyAoe skill = new EnemyAoe();
		// The explicit cast throws if the enemy's first skill is not an EnemyAoe; damage and
		// radius are both looked up by characterInfo.power.
		skill = (EnemyAoe)GameManager.instance.data.listEnemy [idEnemy].skill [0];
		imgHP.fillAmount = 1;
		skill_dmg = skill.damage [characterInfo.power];
		skill_Length = skill.radius[characterInfo.power];
		enemyState = new EnemyState ();
		transform.eulerAngles = new Vector3 (0f, 180f, 0);
		mapControl = MainManage.instance.mapController;
		listGoals = new List<int>();
		SetAniStartGame();
		SetInfoAI();
		// checked map defence , if true plus AI attack tower
		if ( mapControl != null && mapControl.isIntializeMap == true) {
			graphEnemy = new Graph (mapControl.listNoteMap,mapControl.rows,mapControl.columns);
			searchPathAStar = new SearchPathAStarGoals (graphEnemy);
			enemyState.isMove = false;
			if ( MainManage.instance.campaignSceneManager.isMapDefence) {
				isMapDefence = true;
				if ( isAttackTower) {
					areaAttackTower = new int[4] {-1,-1,-1,-1};
					tempInt = mapControl.indexTowerPlayer;
					// Example: with 17 columns and tower index 40, the row is 2 and the column 6,
					// giving {3, 2, 7, 6}.
					areaAttackTower[1] = tempInt / mapControl.columns;
					areaAttackTower[3] = tempInt % mapControl.columns;
					areaAttackTower[0] = areaAttackTower[1] + 1 ;
					areaAttackTower[2] = areaAttackTower[3] + 1 ;
					listIndexAttackTower = new List<int> ();
					// ActionEnemy tries a tower attack only while the dragon stands on one of the
					// cells collected here.
					AiDefenceHelper.GetListIndexAttackTower(listIndexAttackTower,mapControl,mapControl.listIndexTowerPlayer,sizeAttack);
				}
			}
			StartCoroutine (StartRunEnemy ());
		}
		base.Init ();
	}
	//end define function
	IEnumerator StartRunEnemy() {
		timeStartAttack = Random.Range(3.2f, 4.5f);
		yield return new WaitForSeconds (timeStartAttack);
		SetAniIntro();
		SetAniMoving ();
		enemyState.isAttack = true;
		enemyState.isMove = true;
		indexCell = mapControl.GetIndexCell (transform.position);
		GetIndexCellNow ();
		// Setting isChangeDirectionByGoal and clearing the countdown flag makes the next
		// FixedUpdate pick a first target cell.
		isChangeDirectionByGoal = true;
		isDoingCountDownFindPathAgain = false;
	}
	void CheckSkillSpiderMan(int index) {
		// A trap fires only on a cell that is not the dragon's next target; it is disarmed first,
		// so it deals the player's damage once.
		if ( index != indexCellNext && mapControl.listNoteMap[index].isSkillSpiderMan ) {
			mapControl.listNoteMap[index].isSkillSpiderMan = false;
			HP(MainManage.instance.player.characterInfo.damage);
			mapControl.listNoteMap[index].skillSpiderMan.fxExplosion.SetActive (true);
			mapControl.listNoteMap[index].skillSpiderMan.fxAlert.SetActive (false);
			mapControl.listNoteMap[index].skillSpiderMan.fxIdle.SetActive (false);
		}
	}
	private void FixedUpdate() {
		if ( MainManage.instance.campaignSceneManager.isFreezeAllEnemy) {
			return;
		}
		if (enemyState.isDie || MainManage.instance.CheckStopGame() || enemyState.isStun) {
			return;
		}
		if (enemyState.isMove ) {
			// Cell tracking and the trap check run before the isDoingAttack return, so they keep
			// updating while the dragon breathes.
			indexCell = mapControl.GetIndexCell(transform.position);
			// checked skill spiderman in map goal 
			CheckSkillSpiderMan(indexCell);
			//get index cell hiện tại
			GetIndexCellNow();
			if ( isDoingAttack ) {
				//nếu có thực hiện skill attack thì return hết
				return;
			}
			// bom no thì move enemy tránh ra 
			if (isEventPlaceBomb)
			{
				// Consumed here, so the reversal check runs once per bomb event.
				isEventPlaceBomb = false;
				if ( directionCurrentMove == Vector3.forward) {
					if ( AiHelper.IsNeighborUpBomb (indexCell, mapControl.listNoteMap, 17, 11)) {
						// Reverses only when the dragon is already more than one step past the
						// cell centre toward the bomb; setting indexCellNext to the current cell
						// sends it back to that centre. Example: a speed of 2 and a 0.02 s step
						// give a threshold of 0.04 units.
						if ( transform.position.z - mapControl.listPositionCell[indexCell].z  >  characterInfo.speed * Time.fixedDeltaTime) 
						{
							directionCurrentMove = Vector3.back;
							indexCellNext = indexCell;
						}
					}
				} else if ( directionCurrentMove == Vector3.back) {
					if ( AiHelper.IsNeighborDownBomb (indexCell, mapControl.listNoteMap, 17, 11)) {
						if ( transform.position.z - mapControl.listPositionCell[indexCell].z  <  - characterInfo.speed * Time.fixedDeltaTime) 
						{
							directionCurrentMove = Vector3.forward;
							indexCellNext = indexCell;
						}
					}
				}
				else if ( directionCurrentMove == Vector3.right) {
					if ( AiHelper.IsNeighborRightBomb (indexCell, mapControl.listNoteMap, 17, 11)) {
						if ( transform.position.x - mapControl.listPositionCell[indexCell].x  >  characterInfo.speed * Time.fixedDeltaTime) 
						{
							directionCurrentMove = Vector3.left;
							indexCellNext = indexCell;
						}
					}
				}
				else if ( directionCurrentMove == Vector3.left) {
					if ( AiHelper.IsNeighborLeftBomb (indexCell, mapControl.listNoteMap, 17, 11))
					{
						if ( transform.position.x - mapControl.listPositionCell[indexCell].x  <  - characterInfo.speed * Time.fixedDeltaTime) 
						{
							directionCurrentMove = Vector3.right;
							indexCellNext = indexCell;
						}
					}
				}
			}
			// A new next cell is chosen only when one is requested and no wait is running; a -1
			// from GetCellNext goes through Move(zero) to start the wait.
			if ( isChangeDirectionByGoal  && isDoingCountDownFindPathAgain == false ) {
				indexCellNext = GetCellNext(indexCell);
				if ( indexCellNext == -1 ) {
					Move (tempVector3Zero);
					return;
				}
				indexPrevious = indexCell;
				isChangeDirectionByGoal = false;
				directionCurrentMove = GetDirectionFormToPoint(indexCellNext,indexCell);
			}
			// While this flag is set the dragon holds still until FindPathAgain clears it.
			if ( isChangeDirectionByZero) {
				return;
			}
			if ( indexCellNext == -1 ) {
				Move (tempVector3Zero);
				return;
			}
			Move (directionCurrentMove);

		} else {
			// Until StartRunEnemy sets isMove, the dragon stays idle here.
			SetAniIdle();
		}
	}
	public override void Move (Vector3 direct) {
		if ( direct == tempVector3Zero) {
			// direct zeros, when the enemy near the wall. it step count down to find path again
			// must check find path again isDoingCountdownFindPathAgain to reset 
			if ( isDoingCountDownFindPathAgain == false ) {
				SetAniIdle();
				isDoingCountDownFindPathAgain = true;
				StartCoroutine (FindPathAgain ());
			}
			return;
		}
		// nếu enemy move và đang attack thì 
		if ( enemyState.isMove ) {
			// neu direction move forward
			if ( direct == Vector3.forward || direct == Vector3.back) {
				// The dragon counts as arrived once its remaining distance is under one physics
				// step (speed times fixedDeltaTime); only then, and only when no new path is
				// pending, is ActionEnemy consulted.
				if ( Mathf.Abs(transform.position.z - mapControl.listPositionCell[indexCellNext].z) < Time.fixedDeltaTime * characterInfo.speed 
				    && isChangeDirectionByGoal == false ) {
                    ActionEnemy();
                    if (isDoingAttack)
                    {
                        //neu ActionEnemy có action tấn công thì return hết
                        return;
                    }
				}
			}
			// neu direction move right
			else if ( direct == Vector3.right || direct == Vector3.left) {
				if ( Mathf.Abs(transform.position.x - mapControl.listPositionCell[indexCellNext].x) < Time.fixedDeltaTime * characterInfo.speed 
				    && isChangeDirectionByGoal == false ) {
                    ActionEnemy();
				}

                if (isDoingAttack)
                {
                    return;
                }
			}
			SetAniMoving();
			base.Move(direct);
		}
	}
	// cau lenh dem lung dung ien de tu dong lay path new cho Enemy neu bi be gac.
	IEnumerator FindPathAgain() {
		// Waits timeIEFindAgain, then either plays the taunt animation for 3 more seconds (draws
		// 51 to 99, 49 in 100) or waits timeIEFindAgain again, before allowing a new path search.
		yield return timeIEFindAgain;
		if ( Random.Range(0,100) > 50) {
			SetAniLOL();
			yield return new WaitForSeconds (3);
		} else
		{
			yield return timeIEFindAgain;
		}
		isDoingCountDownFindPathAgain = false;
		isChangeDirectionByZero = false;
	}
	//Xử lí AI
	void ActionEnemy () {
		if ( isDoingAttack ) {
			// return when doing attack
			return ;
		}

		// Cleared first so that a count left over from an earlier breath cannot trigger
		// EnforceAttack.
		numberCellAttack = 0;
		SetIndexXY (indexCell, mapControl);
		SetUpRangerArea();
		// attack tower
		if ( isAttackTower) {
			tempInt = Random.Range(0,100);
			if ( tempInt < percentageAttackTower ) {
				// check index List attack tower
				for ( int i = 0 ; i < listIndexAttackTower.Count; i++) {
					if ( indexCell == listIndexAttackTower[i]) {
						dirAttack = DragonHelper.GetDirectionAttackTower (areaAttackTower,indexX,indexY);
						if ( dirAttack != -1) {
							GetNumberCellAttack(dirAttack);
						}
						if ( numberCellAttack > 0) {
							EnforceAttack ();
							return;
						}
					}
				}
			}
		}

        // attack player if rate than percentageAttackPlayer%
		if ( AiHelper.isRateLarger(percentageAttackPlayer)) {
			dirAttack = -1;
			// PlayerInZoneAttack reports a direction only when the player shares the dragon's row
			// or column within sizeAttack cells.
			dirAttack = PlayerInZoneAttack(playerOffine.indexCellPlayer);
			if ( dirAttack != -1) {
				GetNumberCellAttack(dirAttack);
			}
			if ( numberCellAttack > 0) {
				EnforceAttack ();
				return;
			}
		}
	    if ( AiHelper.isRateLarger(percentageAttackElement)) {
			dirAttack = -1;
			dirAttack = DragonHelper.GetDirectionAttack (indexCell, mapControl, arrayNeighboorRamdom);
			if ( dirAttack != -1) {
				GetNumberCellAttack(dirAttack);
			}
			if ( numberCellAttack > 0) {
				EnforceAttack ();
				return;
			}
		}
		// reset find path ..................................
		isChangeDirectionByGoal = true;
		// raget >  detectionRange / 2 enemy will find player
		if ( rangerAttack > 0 && IsFollowTarget(transform.position,playerOffine.transform.position,rangerAttack)) {
			isFindPathTarget = true;
		}
		// range == 0 will always find player
		else if (rangerAttack == 0) {
			isFindPathTarget = true;
		}
		// rangerAttack == - 1 tat find player
		else if ( rangerAttack == -1) {
			isFindPathTarget = false;
		}
		// reset find path ..................................
		isChangeDirectionByGoal = true;
	}
	// lay NEXT CELL
	public override int GetCellNext ( int index ) {
		// kiem tra thằng điểm có phải là nguy hiểm ko
		if ( isAutoAvoidDanger) {
			// With isAutoAvoidDanger set, escaping a dangerous cell comes before chasing the
			// target, which comes before a random step; isFindPathTarget is cleared when used, so
			// each request runs A* once.
			isDoingDanger = IsIndexCurrentDanger(index, mapControl);
			if ( isDoingDanger) {
				// tìm đường ra chỗ an toàn nhất tại thời điểm hiên tại.
				tempInt = GetCellNetByStartToEmpty(index);
			} 
			// tìm đường để đi tới target(player, tower)
			else if(isFindPathTarget) {
				isFindPathTarget = false;
				tempInt =  GetCellNextByAStart(index);
			} 
			//random
			else  {
				tempInt = GetCellNextByRandom( index ,isAutoAvoidDanger);
			}
		}
		// auto find target
		else if ( isFindPathTarget ) {
			isFindPathTarget = false;
			tempInt = GetCellNextByAStart(index );
		}
		// check whether the current node is dangerous
		else if ( isGotoAvoidDanger && IsIndexCurrentDanger (index, mapControl)) {
			tempInt = GetCellNextByRandom( index ,true);
		}
		// random 
		else {
			tempInt = GetCellNextByRandom( index ,false);
		}
		return tempInt;
	}
	// GET CELL NEXT BY RANDOM
	int GetCellNextByRandom ( int index ,bool isAvoidDanger ) {
		// Seeds listIndexChecked with the current cell when it is empty; a -1 result resets the
		// auto-find state so a later search starts afresh.
		if ( listIndexChecked.Count == 0) {
			listIndexChecked.Add( indexCell);
		}
		tempInt = SearchNodeNextRandom.GetNodeNext (index,mapControl, this, isAvoidDanger);
		if ( tempInt == -1) {
			ResetAboutAutoFindNode();
		}
		return tempInt;
	}
	// get cell next by A*
	int GetCellNextByAStart (int index ) {
		//auto find target
		GetIndexGoal();
		tempList = SearchPathToGoals ( index,listGoals);
		if ( tempList == null) {
			tempInt = GetCellNextByRandom( index,isAutoAvoidDanger);
		} else {
			// The path begins with the current cell, so a single node means the dragon already
			// stands on a goal and -1 makes it wait; otherwise the second node is the next step.
			if ( tempList.Count == 1) {
				tempInt = -1;
				ResetAboutAutoFindNode();
			} 
			else if ( tempList.Count > 1) {
				tempInt = tempList[1].id;
				ResetAboutAutoFindNode();
			}
		}
		return tempInt;
	}
		
	// path found with astar
	int GetCellNetByStartToEmpty (int index) {
		// The current cell is passed as both start and finish; a null result falls back to a
		// random step without danger avoidance.
		tempList = SearchPathEscapeDanger( index,index);
		if ( tempList == null ) {
			tempInt = GetCellNextByRandom(index, false);
		} else {
			if ( tempList.Count == 1) {
				tempInt = -1;
				ResetAboutAutoFindNode();
			} else if ( tempList.Count > 1) {
				tempInt = tempList[1].id;
				ResetAboutAutoFindNode();
			}
		}
		return tempInt;
	}
	// tim đường cho forEnemy
	protected virtual List<Node> SearchPathToGoals ( int indexFisrt , List<int> listFinish ) {
		if ( mapControl == null) {
			mapControl = MainManage.instance.mapController;
		}
		//update graph
		graphEnemy.UpdateGrap(mapControl.listNoteMap);
		//A*
		searchPathAStar.InitSearch (graphEnemy);
		searchPathAStar.Start(graphEnemy.nodes[indexFisrt],listFinish,isAutoAvoidDanger);
		// The search is stepped to completion within this one call, after the graph has been
		// refreshed from the live map.
		while(!searchPathAStar.isFinished) {
			searchPathAStar.Step();
		}
		// An empty path becomes null, which callers treat as no route.
		if (searchPathAStar.path.Count > 0) {
			isFindTarget = true;
			return searchPathAStar.path;
		}
		else {
			return null;
		}
	}

	// find a way to safe node 
	protected List<Node> SearchPathEscapeDanger ( int indexFisrt , int indexFinish ) {
		if ( mapControl == null) {
			mapControl = MainManage.instance.mapController;
		}
		graphEnemy.UpdateGrap(mapControl.listNoteMap);
		searchPathAStar.InitSearch (graphEnemy);
		searchPathAStar.StartToEmpty (graphEnemy.nodes[indexFisrt], graphEnemy.nodes[indexFinish],isAutoAvoidDanger);
		while (!searchPathAStar.isFinished) {
			searchPathAStar.StepToEmpty ();
		}
		if (searchPathAStar.path.Count > 0) {
			isFindTarget = true;
			return searchPathAStar.path;
		} else {
			return null;
		}
	}
	// skill animation dragon
	void EnforceAttack() {
		// Clears both animator bools before triggering the attack animation, then turns the model
		// toward the breath direction.
		SetAniStartGame();
		SetAniAttack();
		switch ( dirAttack) {
		case 0:
			
			LookAtTarget(Vector3.forward);
			break;
		case 1:
			LookAtTarget(Vector3.back);
			break;
		case 2:
			LookAtTarget(Vector3.right);
			break;
		case 3:
			LookAtTarget(Vector3.left);
			break;
		default:
			break;
		}
		// Set before the coroutines start, so the movement code stops from this step on.
		isDoingAttack = true;
		StartCoroutine (AttackSkill ());
		StartCoroutine (FinishSkill ());
	}
	// firebreath
	void GetNumberCellAttack( int dir) {
		// Each direction from 0 to 3 passes straight to DragonHelper.Attack; any other value gives
		// 0, which cancels the breath in ActionEnemy.
		switch ( dir) {
		case 0:
			numberCellAttack = DragonHelper.Attack (0,indexCell,playerOffine.indexCellPlayer,mapControl,sizeAttack);
			break;
		case 1:
			numberCellAttack = DragonHelper.Attack (1,indexCell,playerOffine.indexCellPlayer,mapControl,sizeAttack);
			break;
		case 2:
			numberCellAttack = DragonHelper.Attack (2,indexCell,playerOffine.indexCellPlayer,mapControl,sizeAttack);
			break;
		case 3:
			numberCellAttack = DragonHelper.Attack (3,indexCell,playerOffine.indexCellPlayer,mapControl,sizeAttack);
			break;
		default:
			numberCellAttack = 0;
			break;
		}
	}
	// monter attack dragon
	IEnumerator AttackSkill() {
        SoundManager.instance.PlayFxSound("EnemyWeapon", false);
        yield return timeAttackSkill;
		// Hits the cells 1 to numberCellAttack away from the dragon. Example: with 17 columns, the
		// dragon at 40, dirAttack 1 and a count of 2, cells 57 and 74 are hit.
		for ( int i = 1 ; i < numberCellAttack + 1; i ++) {
			if ( dirAttack == 0) {
				tempCellDistroy = indexCell - i * mapControl.columns;
			} 
			else if ( dirAttack == 1)
			{
				tempCellDistroy = indexCell + i * mapControl.columns;
			}
			else if ( dirAttack == 3)
			{
				tempCellDistroy = indexCell - i ;
			}
			else if ( dirAttack == 2)
			{
				tempCellDistroy = indexCell + i ;
			}
            //neu player bị triger trong mảng skill thì player bị damge
            if (playerOffine.indexCellPlayer == tempCellDistroy) {
				MainManage.instance.player.HP(skill_dmg);
			}
			//tuong bi chay thi mat luon
			if ( mapControl.listElement[tempCellDistroy] != null && IsCastle(tempCellDistroy) == false) 
			{
				mapControl.listElement[tempCellDistroy].SetActive(false);
				mapControl.listNoteMap[tempCellDistroy].value = 0;
				if (MainManage.instance.campaignSceneManager.isMapMiniBoss)
				{
					mapControl.UpdateMapMiniBossWithExplosion(tempCellDistroy);
				}
			}
			if (mapControl.listItemMap[tempCellDistroy] != 0 ) {
				// Iterates the items backwards and hides every item object whose position maps to
				// the hit cell.
				for(int j = mapControl.listObjItem.Count - 1; j >= 0; j--) {
					if (mapControl.GetIndexCell(mapControl.listObjItem[j].position ) == tempCellDistroy){
						mapControl.listObjItem[j].gameObject.SetActive(false);
					}
				}
			}
			// attack tower 
			if (isMapDefence && isDamgeTower == false)
			{
				for (int j = 0 ; j < mapControl.listIndexTowerPlayer.Length ; j++) {
					if ( tempCellDistroy == mapControl.listIndexTowerPlayer[j]) {
						MainManage.instance.campaignSceneManager.towerPlayer.HP(skill_dmg);
						isDamgeTower = true;
					}
				}
			}
		}
		isDamgeTower = false;
	}

	IEnumerator FinishSkill () {
		yield return timeFinshSkill;
		SetAniMoving();
		// Ending the attack also sets isChangeDirectionByGoal, so FixedUpdate picks a fresh next
		// cell.
		isDoingAttack = false;
		isChangeDirectionByGoal = true;
	}
	void SetAniMoving () {
		aniControl.SetBool("isIdle",false);
		aniControl.SetBool("isMove",true);
	}
	void SetAniIdle () {
		aniControl.SetBool("isIdle",true);
		aniControl.SetBool("isMove",false);
	}
	/// <summary>
	/// Both bools are false; this state is used at spawn and before the attack animation.
	/// </summary>
	void SetAniStartGame() {
		aniControl.SetBool("isIdle",false);
		aniControl.SetBool("isMove",false);
	}
	// attack player
	int PlayerInZoneAttack(int indexCellPlayer) {
		// Computes the player's column and row; the return codes match dirAttack. Example: with 17
		// columns, the dragon at row 2, column 6 and the player at 74 (row 4, column 6), the
		// difference is 2, which is within a reach of 3, so 1 is returned.
		indexXPlayer = indexCellPlayer % mapControl.columns;
		indexYPlayer = indexCellPlayer / mapControl.columns;
		if ( indexXPlayer == indexX){
			tempInt = indexYPlayer - indexY;
			if ( tempInt > 0 && tempInt <= sizeAttack) {
				return 1;
			} else if ( tempInt < 0 && tempInt >= -sizeAttack) {
				return 0;
			} else {
				return -1;
			}
		} else if ( indexYPlayer == indexY) {
			tempInt = indexXPlayer - indexX;
			if ( tempInt > 0 && tempInt <= sizeAttack) {
				return 2;
			} else if ( tempInt < 0 && tempInt >= -sizeAttack) {
				return 3;
			} else {
				return -1;
			}
		} else {
			return -1;
		}
	}
	//look at direa
	void LookAtTarget(Vector3 dir) {
		rotationPlayer = Quaternion.LookRotation(dir);
		transCharacter.rotation = rotationPlayer;
	}
	//CAL HP
	public override void HP(float hp) {
		base.HP(hp);
		imgHP.fillAmount = characterInfo.hp / characterInfo.GetHPMax();
		// Death is triggered once, when HP drops below 1 while the dragon is alive; every other
		// hit plays the hit motion.
		if (characterInfo.hp < 1 && enemyState.isDie == false) {
			SetDie();
		}
		else {
			SetMotionBeingHitting();
		}
	}
    // ham set enemy die
    public override void SetDie(){
		enemyState.isDie = true;
		enemyState.isMove = false;
        // Each death lowers the live monster count; once it reaches zero or below, campaign types
        // 0 and 1 end in victory for the player.
        MainManage.instance.campaignSceneManager.numMonster--;
		if ( MainManage.instance.campaignSceneManager.numMonster <= 0) {
			if ( MainManage.instance.campaignSceneManager.dataCampaignServer.type == 0 || MainManage.instance.campaignSceneManager.dataCampaignServer.type == 1) {
                ((PlayerOffline)MainManage.instance.player).SetVitory();
            }
		}
		// Removed from listDragon at once, while the object stays active through the 3-second
		// death sequence in SetDieDragon.
		MainManage.instance.campaignSceneManager.listDragon.Remove (this);
		StartCoroutine (SetDieDragon());
	}
	public IEnumerator SetDieDragon() {
		SetAniDie ();
		yield return new WaitForSeconds (1.0f);
		SetMotionDie();
		yield return new WaitForSeconds (2.0f);
		gameObject.SetActive( false);
	}
	// ham setInfoAI
	protected override void SetInfoAI() {
		// Across levels 0 to 5, reach and chase range never fall below the previous level's
		// values, and only level 5 turns on danger avoidance; unknown levels get rangerAttack -1,
		// which turns off chasing in ActionEnemy.
		sizeAttack = skill_Length;
		switch ( levelAI) {
		case 0 :
			sizeAttack = 1;
			rangerAttack = 1;
			isAutoAvoidDanger = false;
			isAutoUpRanger = true;
			percentageAttackPlayer = 25;
			percentageAttackElement = 20;
			percentageAttackTower = 10;
			break;
		case 1:
			sizeAttack = 2;
			rangerAttack = 2;
			isAutoAvoidDanger = false;
			isAutoUpRanger = true;
			percentageAttackPlayer = 30;
			percentageAttackElement = 20;
			percentageAttackTower = 10;
			break;
		case 2:
			sizeAttack = 2;
			rangerAttack = 2;
			isAutoAvoidDanger = false;
			isAutoUpRanger = true;
			percentageAttackPlayer = 25;
			percentageAttackElement = 20;
			percentageAttackTower = 10;
			break;
		case 3:
			sizeAttack = 3;
			rangerAttack = 3;
			isAutoAvoidDanger = false;
			isAutoUpRanger = true;
			percentageAttackPlayer = 30;
			percentageAttackElement = 25;
			percentageAttackTower = 15;
			break;
		case 4:
			sizeAttack = 3;
			rangerAttack = 4;
			isAutoAvoidDanger = false;
			isAutoUpRanger = true;
			percentageAttackPlayer = 50;
			percentageAttackElement = 25;
			percentageAttackTower = 20;
			break;
		case 5:
			sizeAttack = 3;
			rangerAttack = 5;
			isAutoAvoidDanger = true;
			isAutoUpRanger = true;
			percentageAttackPlayer = 80;
			percentageAttackElement = 50;
			percentageAttackTower = 25;
			break;
		default:
			sizeAttack = 3;
			rangerAttack = -1;
			isAutoAvoidDanger = false;
			isAutoUpRanger = true;
			percentageAttackPlayer = 10;
			percentageAttackElement = 0;
			break;
		}
	}
	bool IsCastle(int index) {
		// The breath spares cells whose node value is one of these four codes.
		if ( mapControl.listNoteMap[tempCellDistroy].value == 19 || mapControl.listNoteMap[tempCellDistroy].value == 91
			|| mapControl.listNoteMap[tempCellDistroy].value == 18 || mapControl.listNoteMap[tempCellDistroy].value == 81) {
			return true;
		}
		return false;
	}
}
