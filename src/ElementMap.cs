/*
 * Returns the GameObject for a map type and a one-based id, picked from one of four arrays set on
 * the component; any type outside the four cases gives null.
 */
using UnityEngine;

public class ElementMap : MonoBehaviour
{
	public GameObject[] arrayItemMapJungle;
	public GameObject[] arrayItemMapSnow;
	public GameObject[] arrayItemMapCity;
	public GameObject[] arrayItemMapDesert;

    #region HANDLE FUNCTION
    public GameObject GetElement(TypeMap typeMap, int id)
    {
        switch (typeMap)
        {
            case TypeMap.MOC:
                // Ids start at 1, so id 1 gives element 0; id 0 or above the array length throws.
                return this.arrayItemMapJungle[id - 1];
            case TypeMap.THUY:
                return this.arrayItemMapSnow[id - 1];
            case TypeMap.KIM:
                return this.arrayItemMapCity[id - 1];
            case TypeMap.THO:
                return this.arrayItemMapDesert[id - 1];
        }

        return null;
    }

    #endregion
}
