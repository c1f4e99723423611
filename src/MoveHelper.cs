/*
 * Turns a grid move into a unit direction on the horizontal plane, for a map stored row by row as
 * a flat cell array. GetDirecttion picks the neighbour index for the direction code, then aims
 * from the current position toward that cell with height zeroed; with no neighbour it aims at the
 * current cell instead.
 */
using UnityEngine;

public class MoveHelper{

	Vector3 tempVector3 = new Vector3(0,0,0);
	Vector3 tempVector32 = new Vector3(0,0,0);
	int tempInt;
	int indexNext;

	// Use this for initialization
	public MoveHelper () {
		
	}

	public Vector3 GetDirecttion(Vector3 positionNow, int indexNow, int dir, MapControl mapController) {
		if (dir == (int)Direction.RIGHT) {
			indexNext = GetIndexRight(indexNow, mapController);
		}
		else if (dir == (int)Direction.LEFT) {
			indexNext = GetIndexLeft(indexNow, mapController);
		}
		else if (dir == (int)Direction.UP) {
			indexNext = GetIndexUp(indexNow, mapController);
		}
		else if (dir == (int)Direction.DOWN) {
			indexNext = GetIndexDown(indexNow, mapController);
		}

		if (indexNext != -1) {
			tempVector3 = positionNow;
			tempVector3.y = 0;

			tempVector32 = mapController.listPositionCell[indexNext];
			tempVector32.y = 0;

			tempVector3 = tempVector32 - tempVector3;
			tempVector32 = tempVector3.normalized;

			return tempVector32;
		}

		tempVector3 = positionNow;
		tempVector3.y = 0;

		tempVector32 = mapController.listPositionCell[indexNow];
		tempVector32.y = 0;

		tempVector3 = tempVector32 - tempVector3;
		tempVector32 = tempVector3.normalized;

		return tempVector32;
	}

	int GetIndexUp (int index, MapControl mapController) {
		tempInt = index - mapController.columns;
		if (tempInt >= 0) {
			return tempInt;
		}

		return -1;
	}

	int GetIndexDown (int index, MapControl mapController) {
		tempInt = index + mapController.columns;
		if (tempInt < mapController.listNoteMap.Length) {
			return tempInt;
		}

		return -1;
	}

	int GetIndexRight (int index, MapControl mapController) {		
		tempInt = index + 1;

		// A result that is a multiple of columns has wrapped into the next row; with 4 columns,
		// index 3 gives 4 and is rejected.
		if ( (tempInt % mapController.columns) != 0 ) {
			if (tempInt < mapController.listNoteMap.Length) {
				return tempInt;
			}
		}

		return -1;
	}

	int GetIndexLeft (int index, MapControl mapController) {
		tempInt = index - 1;

		// Tests the original index, since a multiple of columns is the first cell of a row and
		// moving left would wrap upward.
		if ( (index % mapController.columns) != 0 ) {
			if (tempInt > -1 ) {
				return tempInt;
			}
		}

		return -1;
	}
}
