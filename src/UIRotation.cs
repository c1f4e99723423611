/*
 * Decides whether a position may drive UI rotation, checking shared game and UI state first and
 * then a rectangle whose limits come from the scene controller.
 */
using UnityEngine;

public class UIRotation : MonoBehaviour
{
    float speed = 2f;
	
	bool Check(Vector3 pos)
	{
		if (!GameManager.instance.isRotation) return false;
        if (SceneUIController.instance.chooseHeroCampaign.panelSelectCard.gameObject.activeInHierarchy) return false;
        if (DialogBehaviour.Instance.isShowing) return false;
        // Bounds are inclusive, so a position exactly on any limit still passes.
        if (pos.x>SceneUIController.instance.posXMax) return false;
        if (pos.x<SceneUIController.instance.posXMin) return false;
        if (pos.y > SceneUIController.instance.posYMax) return false;
        if (pos.y < SceneUIController.instance.posYMin) return false;

        return true;
	}

	void Update()
	{
	}
}
