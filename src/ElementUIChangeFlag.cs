/*
 * One flag cell. ShowData stores its index and unlock state and greys it out when locked, and a
 * click hands the cell to the flag panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementUIChangeFlag : MonoBehaviour
{
    public Button btFlag;
    public Image flag;
    public GameObject gLock;

    [HideInInspector]
    public int index;
    [HideInInspector]
    public bool isUnlock;
    // Start is called before the first frame update
    void Start()
    {
        btFlag.onClick.AddListener(() => { ClickFlag(); });
    }

    public void ShowData(Sprite flagTemp, int index, bool isUnlock)
    {
        this.index = index;
        this.isUnlock = isUnlock;

        gLock.SetActive(!isUnlock);

        flag.sprite = flagTemp;
        flag.color = isUnlock ? Color.white : new Color(101f/255f, 101f / 255f, 101f / 255f);
    }

    public void SetSelected(GameObject gSelected)
    {
        // Moves the panel's shared marker onto this cell. Assigning parent keeps world position,
        // so resetting the local position is what centres the marker on the cell.
        gSelected.transform.parent = transform;
        gSelected.transform.localPosition = Vector3.zero;
    }

    public void ClickFlag()
    {
        SceneUIController.instance.profileController.changeFlagController.ClickChoseFlag(this);
    }
}
