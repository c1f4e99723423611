/*
 * Damage-number popups. Start creates a pool and stores two instances in it. SetHp takes an
 * element from the pool, or instantiates a new one when the pool returns null, then parents it
 * here, places it at the given position and shows the amount with a minus sign.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISubHp : MonoBehaviour {

	public GameObject prefabSubHp;

	// Use this for initialization
	void Start () {
		MainManage.instance.poolManager.subHP = new ObjectPooling<ElementSubHp>(2);
		for (int i = 0; i < 2; i++) {
			ElementSubHp element=GameObject.Instantiate(prefabSubHp).GetComponent<ElementSubHp>();
			MainManage.instance.poolManager.subHP.Store(element);
		}
	}

	public void SetHp(float hp, Vector3 pos){
		ElementSubHp element = null;
		element=MainManage.instance.poolManager.subHP.New();
		if (element == null) {
			element=GameObject.Instantiate(prefabSubHp).GetComponent<ElementSubHp>();
		}
		// Deactivating before setup and reactivating afterwards makes Unity fire its enable
		// callbacks again, even for a reused element.
		element.gameObject.SetActive (false);
		element.transform.SetParent (transform, false);
		element.transform.position = pos;
		element.txtHp.text="- " + hp;
		element.gameObject.SetActive (true);
	}
}
