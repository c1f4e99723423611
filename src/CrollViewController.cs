/*
 * Keeps a grid's RectTransform vertically within a range tied to the row that holds a given item
 * index, and tweens it back with LeanTween when it strays outside. Start caches the grid's cell
 * height, spacing, padding, column count and starting y. CheckAutoMove relies on those cached
 * values, so it only works after Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrollViewController : MonoBehaviour {
	private float detalDistance = 0;
	private float positionMax = 0 ;
	private float positionMin = 0 ;
	private int tempInt = 0;
	private float tempFloat = 0;
	public int rowView = 2;
	public int detalHeigh = 30;
	public float timeMove = 0.2f;
	private Vector3 tempVector3 = new Vector3 (0, 0, 0);
	public GridLayoutGroup gridLayout{ get; set;}
	public RectTransform rectTrans{ get; set;}
	public float heighGrid{ get; set;}
	public float heighCell{ get; set;}
	public float heighSpace{ get; set;}
	public float spaceTop{ get; set;}
	public float spaceBottom{ get; set;}
	public float heighDefault{ get; set;}
	public int numberRow{ get; set;}
	public int numberColums{ get; set;}

	void Start () {
		rectTrans = gameObject.GetComponent<RectTransform> ();
		gridLayout = gameObject.GetComponent<GridLayoutGroup> ();
		heighGrid = rectTrans.sizeDelta.y;
		spaceTop = gridLayout.padding.top;
		spaceBottom = gridLayout.padding.bottom;
		heighSpace = gridLayout.spacing.y;
		heighCell = gridLayout.cellSize.y;
		numberColums = gridLayout.constraintCount;
		heighDefault = rectTrans.localPosition.y;
		// One row's vertical pitch: a cell's height plus the spacing between rows.
		detalDistance = heighCell + heighSpace;
	}
	private bool isAutoMove = false;
	private bool isMoveUp = false;
	private bool isStopAutoMove = false;

	public void CheckAutoMove(int index){
		// Resumes any paused tweens before the correcting tween is queued.
		LeanTween.resumeAll ();
		GetLimitedPosition (index);
		// The lower and upper limits come from GetLimitedPosition. Each check snaps only y and
		// keeps x and z.
		if (rectTrans.localPosition.y < positionMin){
			tempVector3.x = rectTrans.localPosition.x;
			tempVector3.y = positionMin;
			tempVector3.z = rectTrans.localPosition.z;
			LeanTween.moveLocal(gameObject, tempVector3, timeMove);
		}
		if (rectTrans.localPosition.y > positionMax){
			tempVector3.x = rectTrans.localPosition.x;
			tempVector3.y = positionMax;
			tempVector3.z = rectTrans.localPosition.z;
			LeanTween.moveLocal(gameObject, tempVector3, timeMove);
		}
	}

	private int GetRow(int index){
		// Integer division into zero-based rows. For example, index 5 with 2 columns is row 2.
		return index / numberColums;
	}

	/// <summary>
	/// Example: cell 100, spacing 10 (pitch 110), start y 0, detalHeigh 30, index 5 in 2 columns
	/// gives row 2. That makes the max 220 and the min 1*110+30 = 140. For row 0, both limits equal
	/// the start y.
	/// </summary>
	private void GetLimitedPosition(int index){
		tempInt = GetRow (index);
		positionMax = tempInt * detalDistance + heighDefault;
		int nextRow = tempInt - 1;
		if (nextRow >= 0) {
			positionMin = nextRow * (detalDistance) + detalHeigh + heighDefault;
		}else{
			positionMin = heighDefault;
		}
	}


	public void test(int index){
		LeanTween.resumeAll ();
		CheckAutoMove(index);
	}


}
