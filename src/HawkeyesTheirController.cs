/*
 * Fires a directional arrow skill across the map grid. Skill records the direction and starts a
 * coroutine that plays the animation and waits the cast time. ProcessSkill then places the arrow
 * at the sub-HP point, faces it and enables movement. Update moves the arrow each frame and checks
 * the next cell ahead whenever the arrow enters a new cell. When that neighbour is blocked,
 * CompleteSkill stops the arrow and either snaps it to the cell or hides it. The direction codes
 * are 1 = +z, 3 = −z, 2 = +x and 4 = −x.
 */
using UnityEngine;
using System.Collections;

public class HawkeyesTheirController:PlayerThierController
{
	public DataHawkeyesOffline dataSkill;
	private int dirArrow;
	private float speedArrow;
	private float deltaDis;
	private bool isMoveSkill;//di chuyen skill
	private bool isStop;
	private Transform arrowTrans;//valye ve vi tri skill
	private int indexArrow;//index cell
	private int tempInt;
	private float timeCastSkill=0.5f;
	private Vector3 tempVector3=new Vector3(0,0,0);

	protected override void Start ()
	{
		base.Start ();
		publicController.transformModel.eulerAngles = new Vector3 (0, 0, 0);
		this.dataSkill = GetComponent<DataHawkeyesOffline> ();
		dataSkill.InitSkill ();
		if (this.timeWaitCountdowmSkill == null) {
			// A zero countdown wait is cached; this ProcessSkill never uses it, because the arrow
			// ends by reaching a blocked cell.
			this.timeWaitCountdowmSkill = new WaitForSeconds(0);
			timeWaitAnimation = new WaitForSeconds(this.characterInfo.castSkill);
		}
		arrowTrans = this.dataSkill.skillHawkeyes.transform;
		this.speedArrow = GameManager.instance.data.infoHawkeyes.skill.speed;
		point = publicController.transformSubHp;

	}

	protected void Update()
	{
		if (this.isStop) {
			return;
		}
		if (!this.isMoveSkill)
			return;

		MoveArrow (dirArrow);
		// The neighbour check runs only on the frame the arrow crosses into a new cell, not on
		// every frame.
		tempInt = this.mapControl.GetIndexCell (arrowTrans.position);
		if (tempInt != indexArrow) {
			indexArrow = tempInt;
			CheckAbleMove (dirArrow);
		}
	}

	public override void Skill(DataActiveSkillPVP data)
	{
		dirArrow = data.listInfoTrap[0].dirSkill;

		Helper.ShowDebug (dirArrow,"Huong Arrow");
		// A newer cast cancels a pending one, so only the latest direction is launched.
		if (this.startCastSkillIE != null) {
			this.StopCoroutine (this.startCastSkillIE);
		}
		this.startCastSkillIE = this.StartCastSkill(timeWaitAnimation,timeWaitCountdowmSkill);
		this.StartCoroutine (this.startCastSkillIE);
	}
	protected override IEnumerator StartCastSkill(WaitForSeconds waitCast, WaitForSeconds waitSkill, bool isShowAni = true )
	{
		if (isShowAni) {
			AnimationSkill ();
		}
		yield return waitCast;
		ProcessSkill (waitSkill);
	}
	protected override void ProcessSkill (WaitForSeconds waitSkill)
	{	
		this.isStop = false;
		this.isMoveSkill = true;
		this.dataSkill.fxUseSkill.SetActive (true);
		dataSkill.skillHawkeyes.SetActive (true);
		dataSkill.skillHawkeyes.transform.position = point.position;

		indexArrow = mapControl.GetIndexCell (dataSkill.skillHawkeyes.transform.position);
		// The first cell ahead is checked at once, so an arrow fired against a blocked cell
		// completes without moving.
		CheckAbleMove (dirArrow);

		switch (this.dirArrow) {
		case 1:
			tempVector3 = arrowTrans.eulerAngles;
			tempVector3.y = 90;
			arrowTrans.eulerAngles = tempVector3;
			break;
		case 3:
			tempVector3 = arrowTrans.eulerAngles;
			tempVector3.y = -90;
			arrowTrans.eulerAngles = tempVector3;
			break;
		case 4:
			tempVector3 = arrowTrans.eulerAngles;
			tempVector3.y =0;
			arrowTrans.eulerAngles = tempVector3;
			break;
		case 2:
			tempVector3 = arrowTrans.eulerAngles;
			tempVector3.y =180;
			arrowTrans.eulerAngles = tempVector3;
			break;
		}


	}






//	move skill
	private void MoveArrow(int dir)
	{
		Helper.ShowDebug ("Di chuyen skill arrow nao");
		this.deltaDis = this.speedArrow * Time.deltaTime;
		tempVector3 = this.arrowTrans.position;
		switch(dir)
		{
		case 1:
			tempVector3.z += this.deltaDis;
			break;
		case 3:
			tempVector3.z -= this.deltaDis;
			break;
		case 2:
			tempVector3.x += this.deltaDis;
			break;
		case 4:
			tempVector3.x -=this.deltaDis;
			break;
		}
		this.arrowTrans.position = tempVector3;
		Helper.ShowDebug (tempVector3,"Move Arrow");
	}

	private void CheckAbleMove(int dir)
	{
		switch (dir)
		{
		case 1:
			tempInt = AiHelper.GetValueNeighboorUp (indexArrow, this.mapControl.listNoteMap, 17, 11);

			break;
		case 3:
			tempInt = AiHelper.GetValueNeighboorDown (indexArrow, this.mapControl.listNoteMap, 17, 11);

			break;
		case 4:
			tempInt = AiHelper.GetValueNeighboorLeft (indexArrow, this.mapControl.listNoteMap, 17, 11);

			break;
		case 2:
			tempInt = AiHelper.GetValueNeighboorRight (indexArrow, this.mapControl.listNoteMap, 17, 11);

			break;
		}

		// A neighbour value other than 0, or a -1 lookup result, stops the arrow.
		if (tempInt == -1 || !this.IsValueMove (tempInt))
		{
			this.isStop = true;
		}
		if (this.isStop) {
			CompleteSkill ();
		}
		// Update still stays idle after this reset, because CompleteSkill has already turned
		// isMoveSkill off.
		this.isStop = false;
	}

	private bool IsValueMove (int value)
	{
		if (value == 0)
			return true;
		return false;

	}


	public override void CompleteSkill ()
	{
		this.isStop = true;
		this.isMoveSkill = false;
		// If the arrow already sits in a non-free cell, it is hidden at once and the snap tween is
		// skipped.
		if (this.mapControl.listNoteMap [indexArrow].value!= 0) {
			dataSkill.skillHawkeyes.SetActive (false);
			return;
		}
		tempVector3 = dataSkill.skillHawkeyes.transform.position;
		// Only the coordinate on the travel axis is snapped to the cell's stored position. For
		// example, an arrow heading +z at z 3.4 in a cell stored at z 3 ends at z 3, with x
		// unchanged.
		switch (this.dirArrow)
		{
		case 1:
			tempVector3.z=this.mapControl.listPositionCell [this.indexArrow].z;
			break;
		case 3:
			tempVector3.z=this.mapControl.listPositionCell [this.indexArrow].z;
			break;
		case 4:
			tempVector3.x=this.mapControl.listPositionCell [this.indexArrow].x;
			break;
		case 2:
			tempVector3.x=this.mapControl.listPositionCell[this.indexArrow].x;
			break;
		}
		// The tween takes 0.2 seconds, and the arrow is hidden and the effect call made only when
		// it finishes.
		LeanTween.move (dataSkill.skillHawkeyes, tempVector3, 0.2f).setOnComplete(()=>{
			dataSkill.skillHawkeyes.SetActive(false);
			ShowFXDestroyElement(tempVector3);
		});
	}


	private void ShowFXDestroyElement (Vector3 pos)
	{

	}
	public override void SkillReconnet (float timeRemainLoadSkill, float timeEffectSkill = 0)
	{

	}
}
