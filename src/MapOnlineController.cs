/*
 * Builds an online map grid from a flat int array. Each cell gets a NodeMap holding the raw code
 * in both value and valueReal, plus a prefab instance placed at its computed position. value is
 * then rewritten into a reduced code set while valueReal keeps the raw code. The per-type spawn
 * methods also collect trap nodes, their animators and their alert objects into lists inherited
 * from MapControl. IntializeMap sets everything up in a required order: it sizes the arrays and
 * computes positions before spawning, and converts values after spawning.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapOnlineController : MapControl {
	public int indexCell {get;set;}
	public Vector3 posCell;
	public ElementMap itemMap;
	/// <summary>
	/// Scratch slot that holds the most recently instantiated cell object, reused across the spawn
	/// loops.
	/// </summary>
	GameObject tmpOject;
	Transform objParent;
	// Use this for initialization
	public void IntializeMap(TypeMap typeMap,int[] arrayMap,ElementMap elementMap,Transform transMap){
		objParent = transMap;
		itemMap = elementMap;
		this.typeMap = typeMap;
		listNoteMap = new NodeMap[arrayMap.Length];
		listTrap2 = new List<NodeMap> ();
		listTrap1 = new List<NodeMap> ();
		listAlertTrap2 = new List<GameObject> ();
		// The grid size is fixed at 17 by 11 whatever the array length, and SetPosition builds the
		// cell positions from it.
		this.columns = 17;
		this.rows = 11;
		for (int i = 0; i < arrayMap.Length; i++) {
			listNoteMap [i] = new NodeMap ();
			listNoteMap [i].value = arrayMap [i];
			listNoteMap [i].valueReal = arrayMap [i];
			listNoteMap [i].id = i;
		}
		listElement = new GameObject[arrayMap.Length];
		listPositionCell = SetPosition (rows, columns);
		// Any other TypeMap spawns nothing, and ConvertValueElement leaves its values raw too.
		switch (typeMap) {
		case TypeMap.THO:
			SpawnElementLand (arrayMap);
			break;
		case TypeMap.THUY:
			SpawnElementIce (arrayMap);
			break;
		}
		// Runs after spawning; it rewrites only NodeMap.value, never valueReal.
		ConvertValueElement (typeMap, arrayMap);
		isIntializeMap = true;
		Helper.ShowMap (listNoteMap, columns, rows);
	}

    /// <summary>
    /// Code 0 is an empty cell, and codes 38 to 43 use prefab indices 9 to 14. Code 38 nodes go
    /// into listTrap1. Code 39 takes an Animator from child 0 and its alert object from child 1, so
    /// that prefab needs both children.
    /// </summary>
    protected void SpawnElementLand(int[] arrayMap)
    {
        int randBarrier = 0;
        for (int i = 0; i < arrayMap.Length; i++) {
            if (arrayMap [i] != 0) {
                if (arrayMap [i] == 38) {
                    tmpOject = Instantiate (itemMap.GetElement (typeMap, 9), listPositionCell [i], Quaternion.identity);
                    tmpOject.transform.SetParent (objParent, false);
                    listElement [i] = tmpOject;
                    listTrap1.Add (listNoteMap [i]);
                }
                else if (arrayMap [i] == 39) {
                    tmpOject = Instantiate (itemMap.GetElement (typeMap, 10), listPositionCell [i], Quaternion.identity);
                    tmpOject.transform.SetParent (objParent, false);
                    listElement [i] = tmpOject;
                    listNoteMap [i].ani = tmpOject.transform.GetChild (0).GetComponent<Animator> ();
                    listTrap2.Add (listNoteMap [i]);
                    listAlertTrap2.Add (tmpOject.transform.GetChild (1).gameObject);
                }
                else if (arrayMap [i] == 40) {
                    tmpOject = Instantiate (itemMap.GetElement (typeMap, 11), listPositionCell [i], Quaternion.identity);
                    tmpOject.transform.SetParent (objParent, false);
                    listElement [i] = tmpOject;
                } else if (arrayMap [i] == 41) {
                    tmpOject = Instantiate (itemMap.GetElement (typeMap, 12), listPositionCell [i], Quaternion.identity);
                    tmpOject.transform.SetParent (objParent, false);
                    listElement [i] = tmpOject;
                } else if (arrayMap [i] == 42) {
                    tmpOject = Instantiate (itemMap.GetElement (typeMap, 13), listPositionCell [i], Quaternion.identity);
                    tmpOject.transform.SetParent (objParent, false);
                    listElement [i] = tmpOject;
                } else if (arrayMap [i] == 43) {
                    tmpOject = Instantiate (itemMap.GetElement (typeMap, 14), listPositionCell [i], Quaternion.identity);
                    tmpOject.transform.SetParent (objParent, false);
                    listElement [i] = tmpOject;
                }
                else
                {
                    int id = arrayMap[i];
                    if (id == 4)
                    {
                        // The integer Random.Range excludes its maximum, so the result is 0 to 3:
                        // results 1, 2 and 3 keep prefab 4 and 0 gives prefab 5, about one cell in
                        // four.
                        randBarrier = Random.Range(0, 4);
                        if (randBarrier > 0)
                        {
                            id = 4;
                        }
                        else
                        {
                            id = 5;
                        }
                    }
                    // Every other code above 6 (7 to 37, or 44 and higher) collapses to prefab 6,
                    // while codes 1 to 3, 5 and 6 use their own index.
                    if (id > 6)
                    {
                        id = 6;
                    }
                    tmpOject = Instantiate(itemMap.GetElement(typeMap, id), listPositionCell[i], Quaternion.identity);
                    tmpOject.transform.SetParent(objParent, false);
                    listElement[i] = tmpOject;
                }
            }
		}
	}

	/// <summary>
	/// Every nonzero code uses the prefab with the same index, except code 4, which picks 4 or 5
	/// with equal odds. Code 38 gets an animator but, unlike the land map, is not added to
	/// listTrap1; code 39 is handled as on land.
	/// </summary>
	protected void SpawnElementIce(int[] arrayMap)
    {
        int wave;
		for (int i = 0; i < arrayMap.Length; i++) {
			if(arrayMap[i] != 0) {
				
				wave = arrayMap [i];
				if (wave == 4) {
					wave = Random.Range (4, 6);
				}
				tmpOject = Instantiate (itemMap.GetElement (typeMap, wave), listPositionCell [i], Quaternion.identity);
				tmpOject.transform.SetParent (objParent, false);
				listElement [i] = tmpOject;

				if (arrayMap [i] == 38) {
					listNoteMap [i].ani = tmpOject.transform.GetChild (0).GetComponent<Animator> ();
				} else if (arrayMap [i] == 39) {
					listNoteMap [i].ani = tmpOject.transform.GetChild (0).GetComponent<Animator> ();
					listTrap2.Add (listNoteMap [i]);
					listAlertTrap2.Add (tmpOject.transform.GetChild (1).gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Map types other than THO and THUY leave every value unchanged.
	/// </summary>
	void ConvertValueElement(TypeMap typeMap,int[] arrayMap){
		switch (typeMap) {
		case TypeMap.THO:
			ConvertValueElementMapLand (arrayMap);
			break;
		case TypeMap.THUY:
			ConvertValueElementMapIce (arrayMap);
			break;
		}
	}

	/// <summary>
	/// Codes 6 to 17 and 20 to 37 become 100, 3 becomes 1, and 5 becomes 4, so codes 4 and 5 both
	/// read 4. Codes 1, 2, 18, 19 and 38 or higher stay as they are.
	/// </summary>
	void ConvertValueElementMapLand(int[] arrayMap){
		for (int k = 0; k < arrayMap.Length; k++) {
			if((arrayMap[k] > 5 &&  arrayMap[k] < 18)|| (arrayMap[k] >= 20 &&  arrayMap[k] <= 37)){
				listNoteMap [k].value = 100;
			}else if(arrayMap[k] == 3){
				listNoteMap [k].value = 1;
			}else if(arrayMap[k] == 5){
				listNoteMap [k].value = 4;
			}
		}
	}

	/// <summary>
	/// The rules are identical to the land conversion.
	/// </summary>
	void ConvertValueElementMapIce(int[] arrayMap){
		for (int k = 0; k < arrayMap.Length; k++) {
			if((arrayMap[k] > 5 &&  arrayMap[k] < 18)|| (arrayMap[k] >= 20 &&  arrayMap[k] <= 37)){
				listNoteMap [k].value = 100;
			}else if(arrayMap[k] == 3){
				listNoteMap [k].value = 1;
			}else if(arrayMap[k] == 5){
				listNoteMap [k].value = 4;
			}
		}
	}
}
