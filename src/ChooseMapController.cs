/*
 * Map-selection component whose Start, back and level-select handlers have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseMapController : MonoBehaviour {

	void Start () {
	}

    public void ClickBack()
    {
       
    }

    public void SelectLevel(int index)
    {
    }
}
