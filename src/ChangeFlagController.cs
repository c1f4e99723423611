/*
 * Shows the flag picker. Flags are grouped under headers by the first letter of their sprite name
 * and marked locked or unlocked against the player's level. A click on an unlocked flag asks the
 * server to change it. Items and group headers are built only on the first ShowData; later calls
 * just refresh lock state and move the one shared selection marker onto the current flag. The
 * pending index is kept until callbackUpdateProfile replies, and code 0 writes the one-based id
 * into the inventory, updates the info screen and closes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChangeFlagController : MonoBehaviour
{
    public ProfileController controller;
    //home
    [Space(10)]
    public Button btBack;
    [Space(10)]
    public Sprite sprDefault;
    [Space(10)]
    public GameObject gGroupFlagPrefab;
    public GameObject gSelected;
    [Space(10)]
    public Text txtTip;
    public GameObject gTip;

    [Space(10)]
    public GameObject gFlagItemPrefab;
    public Transform transFlagItemContent;
    [Space(10)]
    public Animator anim;

    private List<ElementUIChangeFlag> listItems;

    /// <summary>
    /// Maps a lowercase first letter to its flags; every name starting with a digit shares the key
    /// '0'.
    /// </summary>
    Dictionary<char, List<ElementUIChangeFlag>> groupFlags;
    private int indexFlagSelected;
    /// <summary>
    /// Index sent with the pending request, read back when the server reply arrives.
    /// </summary>
    private int indexFlagSelectedTemp;

    // Start is called before the first frame update
    void Start()
    {
        btBack.onClick.AddListener(() => { ClickClose(); });
    }

    private void OnEnable()
    {
        GameManager.instance.gameConnector.callbackUpdateProfile += HandleCallBackChangeFlag;
    }

    private void OnDisable()
    {
        GameManager.instance.gameConnector.callbackUpdateProfile -= HandleCallBackChangeFlag;
    }

    private void ClickClose()
    {
        controller.ClosePanelChangeFlag();
    }

    public void ClickChoseFlag(ElementUIChangeFlag item)
    {
        // Clicking the flag already in use sends nothing.
        if (indexFlagSelected == item.index) return;
        if (!item.isUnlock)
        {
            if (!gTip.activeSelf)
            {
                // infoFlag is keyed by one-based id, so index 4 reads key 5.
                StartCoroutine(WaitShowTip(controller.data.infoFlag[item.index + 1], item.gameObject));
            }
        }
        else
        {
            indexFlagSelectedTemp = item.index;
            // The flag request puts the one-based id in the first numeric argument and 0 in the
            // second, the reverse of the avatar request.
            GameManager.instance.gameConnector.requestServer.UpdateProfile(TypeUpdateProfile.FLAG,indexFlagSelectedTemp+1,0, null);
        }
    }

    private void HandleCallBackChangeFlag(int retureCode)
    {
        switch (retureCode)
        {
            case 0:
                controller.data.dataInventory.UpdateIdFlag(indexFlagSelectedTemp + 1);
                controller.ChangeFlagSuccess();
                controller.ClosePanelChangeFlag();
                GAManager.TrackEvent("Profile", "Flag");
                break;
            default:
                DialogBehaviour.Instance.ShowDialog("MESSAGE", "Change flag failed!");
                break;
        }
    }

    public void ShowData()
    {
        gTip.SetActive(false);

        indexFlagSelected = GameManager.instance.data.profile.flagId - 1;

        Sprite[] listDataFlag = GameManager.instance.data.listFlag;
        if (listItems == null)
        {
            groupFlags = new Dictionary<char, List<ElementUIChangeFlag>>();
            listItems = new List<ElementUIChangeFlag>();
            //create item flag
            for (int i = 0; i < listDataFlag.Length; i++)
            {
                GameObject ef = Instantiate(gFlagItemPrefab);
                ElementUIChangeFlag item = ef.GetComponent<ElementUIChangeFlag>();
                listItems.Add(item);

                // A name starting with 'B' goes under 'b'; a name starting with any digit goes
                // under '0'.
                char firstLetter = char.ToLower(listDataFlag[i].name[0]);
                if (char.IsNumber(firstLetter)) firstLetter = '0';
                if (groupFlags.ContainsKey(firstLetter))
                {
                    groupFlags[firstLetter].Add(item);
                }
                else
                {
                    groupFlags.Add(firstLetter, new List<ElementUIChangeFlag>() { item });
                }
            }

            //create element groups
            foreach (char item in groupFlags.Keys)
            {
                string groupName = item.ToString().ToUpper();
                if (item == '0')
                {
                    // Digit-led flags are shown under "Special" instead of "0".
                    groupName = "Special";
                }
                GameObject gGroup = Instantiate(gGroupFlagPrefab);
                gGroup.SetActive(true);
                // The header text component is expected on the first child of the group's first
                // child.
                gGroup.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = groupName;
                foreach (ElementUIChangeFlag element in groupFlags[item])
                {
                    // Passing false makes the item take the group's layout instead of keeping its
                    // world position.
                    element.transform.SetParent(gGroup.transform,false);
                }
                gGroup.transform.SetParent(transFlagItemContent, false);
            }
        }
        int levelCurrent = controller.data.dataInventory.levelExp;
        int levelTemp = 0;
        // listItems keeps listFlag order despite the grouping, so item i still matches sprite i
        // and one-based id i + 1.
        for (int i = 0; i < listItems.Count; i++)
        {
            if (controller.data.infoFlag != null && controller.data.infoFlag.ContainsKey(i + 1))
                levelTemp = controller.data.infoFlag[i + 1];
            else levelTemp = 0;
            bool isUnlock = (levelTemp <= levelCurrent);
            listItems[i].ShowData(listDataFlag[i], i, isUnlock);
            // gSelected is a single object reparented onto the selected item, so only one flag
            // shows as selected; if no index matches, the marker stays where it was.
            if (indexFlagSelected == i) listItems[i].SetSelected(gSelected);
        }

        
    }

    public void PlayAnimOpen()
    {
        if (anim != null)
        {
            anim.Play(0);
        }
    }

    IEnumerator WaitShowTip(int level, GameObject gItem)
    {
        gTip.transform.parent = gItem.transform;
        gTip.transform.localPosition = new Vector3(55, 50, 0);
        // Goes four parents up, one more than the avatar tip, because each flag sits inside a
        // group object.
        gTip.transform.parent = gItem.transform.parent.parent.parent.parent;
        txtTip.text = "Unlock at level " + level;
        gTip.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        gTip.SetActive(false);
    }
}
