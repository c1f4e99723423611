/*
 * Runs the scripted tutorial for two maps, with tutorialMap set to 0 for the first and 2 for the
 * second. Outside code calls the numbered step methods in order. Each step updates
 * countStepTurorial, shows text through panelTutorial, moves the pointing hand UI object under a
 * button, and lays arrows on map cells read from mapControl.listPositionCell. Steps also toggle
 * restriction flags on defaultTutorial when it is set, and on ironManTutorial otherwise. Start
 * must run first, because every step relies on the instance, mapControl and panelTutorial it
 * assigns. Progress is reported to analytics through GAManager.TrackEvent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour
{
    /// <summary>
    /// Static access point for other scripts; Start assigns it, so it stays null until this
    /// component has started.
    /// </summary>
    public static TutorialController instance;
    /// <summary>
    /// Messages with the txt1 prefix are shown on the first map and those with the txt3 prefix on
    /// the second; each is rebuilt as a fixed literal on every read.
    /// </summary>
    public string txt1Step0 { get { return "Welcome to planet 17, I’m Wolvero. Our planet is being invaded by monster! Are you willing to help us save planet 17?"; } }
    public string txt1Step1 { get { return "I'll teach you how to survive in this world. First, let's test your power. Are you ready?"; } }
    public string txt1Step2 { get { return "Move the joystick to control your hero"; } }
    public string txt1Step3 { get { return "Good! Place a bomb here to break through obstacles"; } }
    public string txt1Step4 { get { return "Now, run away from the bomb's blast area"; } }
    public string txt1Step5 { get { return "You can die if you're damaged by the bomb. Please try again!"; } }
    public string txt1Step6 { get { return "Oops, the road is blocked. Don't worry! Each hero has an unique skill. Use them wisely to escape or eliminate enemies!"; } }
    public string txt1Step7 { get { return "You can now fly through obstacles for a limited duration. Try to take advantage of your skill to destroy these monsters. Remember: DO NOT touch them!"; } }
    public string txt1Step71 { get { return "Too late, time flew by faster than a roller coaster ride!"; } }
    public string txt1Step8 { get { return "Good job. Now try to kill this monster."; } }
    public string txt1Step9 { get { return "C'mon, you can do it! Get rid of the monsters before they get rid of you"; } }
    public string txt1Step10 { get { return "Excellent! Keep up the good work!"; } }
    public string txt1TryAgain { get { return "Please Try Again."; } }
    public string txt3Step1 { get { return "This is a timed bomb. It can explode on your activation. Tap to use it"; } }
    public string txt3step11 { get { return "Follow the arrow!"; } }
    public string txt3step2 { get { return "Place the timed bomb here and run away"; } }
    public string txt3step21 { get { return "Escape from the bomb's blast area now!"; } }
    public string txt3step3 { get { return "Ready? Tap here to trigger the bomb anytime you want!"; } }
    public string txt3Step4 { get { return "This item can be very useful. Don't forget to bring it with you to battle"; } }
    public string txt3Step5 { get { return "Brilliant! Now let's try clearing out all remaining monsters"; } }
    public string txt3Step6 { get { return "Be careful, this is dangerous.You can destroy it by bomb."; } }


    public GameObject prefabsFXHighlightEnemy;
    public GameObject fxGround;
    /// <summary>
    /// Pool of ground arrow objects; GetObjArrow hands out inactive ones, and SpawnPath switches
    /// the whole pool off before reusing it.
    /// </summary>
    public List<GameObject> listObjDir;
    /// <summary>
    /// Marker shown on the last cell of a path, or on a fixed goal cell in some steps.
    /// </summary>
    public GameObject objFinshMove;
    /// <summary>
    /// Step counter, reset to 0 by SetTut00Map01 and SetTut00Map02 and raised by most steps;
    /// ClickItem1 and ClickBtActiveBomberTimer compare it against fixed values.
    /// </summary>
    public int countStepTurorial;

    /// <summary>
    /// Which map's tutorial is running: SetTut00Map01 sets 0 and SetTut00Map02 sets 2.
    /// </summary>
    public int tutorialMap;

    [Header("Hand")]
    [Space(10)]
    public PanelTutorialController panelTutorial;
    public GameObject objHandTutorial;
    public bool isHandPosJoystick;
    public bool isHandPosSkill;
    public bool isHandPosPlaceBomb;
    public bool isHandItem1;
    public MapControl mapControl;
    public GameObject objWall;
    public GameObject objArrowDirVertical;

    /// <summary>
    /// Local offsets for the hand, used by the SetOpenHand helpers at indices 0 to 4 for the
    /// joystick, place-bomb circle, skill button, item and timer button, so the list needs at least
    /// five entries.
    /// </summary>
    public List<Vector3> listHandLevel1 = new List<Vector3>();
    public List<Vector3> listHandLevel3 = new List<Vector3>();

    /// <summary>
    /// Only one of the two player tutorial components is used: every branch checks defaultTutorial
    /// for null and falls back to ironManTutorial.
    /// </summary>
    public DefaultTutorial defaultTutorial;
    public IronManTutorial ironManTutorial;
    /// <summary>
    /// Cell index of the current path's end, written by SetTut00Map01 and SpawnPath and copied into
    /// the player tutorial component so it knows the goal.
    /// </summary>
    public int indexTarGet = -1;
    /// <summary>
    /// Parallel lists: cell indices for arrows and direction codes 0 to 3 as read by SetDirArrow.
    /// </summary>
    public List<int> listIndexArrowLevel1 = new List<int>();
    public List<int> listDirArowLevel1 = new List<int>();

    [Header("Tutorial Level3")]
    [Space(10)]
    public List<int> listIndexArrowLevel1Map3 = new List<int>();
    public List<int> listDirArowLevel1Map3 = new List<int>();

    public List<int> listIndexArrowLevel2Map3 = new List<int>();
    public List<int> listDirArowLevel2Map3 = new List<int>();
    public List<int> listIndexArrowLevel3Map3 = new List<int>();
    public List<int> listDirArowLevel3Map3 = new List<int>();

    public bool isAbleUseItem = true;
    public bool isTutorialUseSkill;
    public bool isTutorialUseItem1;
    public bool isCheckUseSkill;
    public bool isCheckUseItem;
    public GameObject objBtActiveBombTimer;
    public Button btActiveBombTimer;

    /// <summary>
    /// Reused vector so the arrow-placement methods do not allocate a new one on each call.
    /// </summary>
    private Vector3 tempDirArrow = new Vector3(0, 0, 0);
    private int indexArrowVertical;

    private RectTransform recTra;
    private Canvas canvasLayer;
    private GameObject tempObj;

    // Use this for initialization
    void Start()
    {
        // Pulls the map and panel references from MainManage; the step methods dereference both
        // without null checks.
        instance = this;
        mapControl = MainManage.instance.mapController;
        panelTutorial = MainManage.instance.tutorialSceneManager.uiSceneTutorial.panelTutorialController;
    }

    IEnumerator GetMap()
    {
        if (mapControl == null)
        {
            StartCoroutine(GetMap());
        }
        // Waits 0.1 seconds, then reads mapController from MainManage again.
        yield return new WaitForSeconds(0.1f);
        mapControl = MainManage.instance.mapController;
    }

    void Update()
    {
    }

    /// <summary>
    /// Gives back the place-bomb button, shows the closing message for the second map and hides
    /// every path arrow and the finish marker.
    /// </summary>
    public void FinishTotorialLevel3()
    {
        MainManage.instance.uiIngame.btPlaceBomb.interactable = true;
     
        panelTutorial.SetTextTutorial(txt3Step5);
        panelTutorial.ActiveNow();
        for (int i = 0; i < listObjDir.Count; i++)
        {
            listObjDir[i].SetActive(false);
        }
        objFinshMove.SetActive(false);
    }

    //Set pos hand

    public void SetPositionObjHand(Transform inputParent, Vector3 inputPosition)
    {
        // worldPositionStays is false, so the hand keeps its local values and inputPosition is
        // taken relative to the new parent.
        objHandTutorial.transform.SetParent(inputParent, false);
        objHandTutorial.GetComponent<RectTransform>().localPosition = inputPosition;
    }

    public void OpenObjHand()
    {
        // GraphicRaycaster requires a Canvas, so adding it ensures one exists for GetComponent;
        // overrideSorting then draws the hand on the tutorial sorting layer, above its parent
        // canvas.
        objHandTutorial.AddComponent<GraphicRaycaster>();
        canvasLayer = objHandTutorial.GetComponent<Canvas>();
        canvasLayer.overrideSorting = true;
        canvasLayer.sortingLayerName = Config.LAYER_TUTORIAL;
    }

    public void CloseObjHand()
    {
        objHandTutorial.SetActive(false);
    }
    public void SetCloseHandTutorial()
    {
        objHandTutorial.SetActive(false);
    }
    public void SetUpEndFinish()
    {
        MainManage.instance.uiIngame.btPlaceBomb.gameObject.SetActive(true);
        MainManage.instance.uiIngame.btSkill.gameObject.SetActive(true);
    }

    public void SetOpenHandPosJoyStick()
    {
        objHandTutorial.SetActive(true);
        // Each SetOpenHand helper shows the hand and parents it to one control at the matching
        // listHandLevel1 offset.
        SetPositionObjHand(MainManage.instance.uiIngame.panelJoystick.transform, listHandLevel1[0]);
    }

    public void SetOpenHandPlaceBomb()
    {
        objHandTutorial.SetActive(true);
        SetPositionObjHand(MainManage.instance.tutorialSceneManager.uiSceneTutorial.objCirlePlaceBomb.transform, listHandLevel1[1]);
    }

    public void SetOpenHandSkill()
    {
        objHandTutorial.SetActive(true);
        SetPositionObjHand(MainManage.instance.uiIngame.btSkill.transform, listHandLevel1[2]);
    }

    public void SetOpenHandItem()
    {
        objHandTutorial.SetActive(true);
        SetPositionObjHand(MainManage.instance.tutorialSceneManager.uiSceneTutorial.objItem1.transform, listHandLevel1[3]);
    }

    public void SetOpenHandObjBombTimer()
    {
        objHandTutorial.SetActive(true);
        SetPositionObjHand(btActiveBombTimer.gameObject.transform, listHandLevel1[4]);
    }


    /// <summary>
    /// Returns the first inactive arrow in list order, or null when every arrow is already active.
    /// </summary>
    public GameObject GetObjArrow()
    {
        for (int i = 0; i < listObjDir.Count; i++)
        {
            if (!listObjDir[i].activeInHierarchy)
            {
                return listObjDir[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Rotates about Y: 0 gives 0°, 1 gives 180°, 2 gives 90° and 3 gives -90°; any other code
    /// leaves the rotation unchanged.
    /// </summary>
    public void SetDirArrow(int dir, GameObject obj)
    {
        switch (dir)
        {
            case 0:
                obj.transform.localEulerAngles = new Vector3(0, 0, 0);
                break;

            case 1:
                obj.transform.localEulerAngles = new Vector3(0, 180, 0);
                break;

            case 2:
                obj.transform.localEulerAngles = new Vector3(0, 90, 0);
                break;

            case 3:
                obj.transform.localEulerAngles = new Vector3(0, -90, 0);
                break;
        }
    }

    public void SetPositionArrow(Transform inputTrans, int indexArrow)
    {
        // Takes the cell's x and z but forces y to 0, so the arrow lies on the ground whatever the
        // stored cell height.
        tempDirArrow.x = mapControl.listPositionCell[indexArrow].x;
        tempDirArrow.y = 0;
        tempDirArrow.z = mapControl.listPositionCell[indexArrow].z;
        inputTrans.position = tempDirArrow;
    }

    public void SetWallApear(int index)
    {
        // Unlike the arrows, the wall uses the full cell position, y included.
        objWall.SetActive(true);
        objWall.transform.position = mapControl.listPositionCell[index];
    }

    /// <summary>
    /// Hides all arrows, puts an arrow on every cell but the last, then puts the finish marker on
    /// the target. Example: cells [10,11,12] with directions [2,2,2] give arrows at 10 and 11, each
    /// turned 90°, and indexTarGet = inputListArrow[3-1] = 12. A single-entry list skips the loop
    /// and shows only the marker. Neither list may be empty.
    /// </summary>
    public void SpawnPath(List<int> inputListArrow, List<int> inputListDir)
    {
        for (int i = 0; i < listObjDir.Count; i++)
        {
            listObjDir[i].SetActive(false);
        }
        objFinshMove.SetActive(false);
        if (inputListArrow.Count > 1)
        {
            for (int i = 0; i < inputListArrow.Count - 1; i++)
            {
                tempObj = GetObjArrow();
                tempObj.SetActive(true);
                SetPositionArrow(tempObj.transform, inputListArrow[i]);
                SetDirArrow(inputListDir[i], tempObj);
            }
        }

        // The target is read from the arrow list at the last index of the direction list, so the
        // two lists are expected to match in length.
        indexTarGet = inputListArrow[inputListDir.Count - 1];
        tempObj = objFinshMove;
        tempObj.SetActive(true);
        SetPositionArrow(tempObj.transform, indexTarGet);
    }

    public void DisableAllObjArrow()
    {
        for (int i = 0; i < listObjDir.Count; i++)
        {
            listObjDir[i].SetActive(false);
        }
        objFinshMove.SetActive(false);
    }



    /// <summary>
    /// First step of map 1: hides bomb, joystick and skill controls, shows the welcome text, and
    /// presets the target to the last cell of the level-1 path.
    /// </summary>
    public void SetTut00Map01()
    {
        MainManage.instance.uiIngame.btPlaceBomb.gameObject.SetActive(false);
        MainManage.instance.uiIngame.panelJoystick.SetActive(false);
        MainManage.instance.uiIngame.btSkill.gameObject.gameObject.SetActive(false);
        panelTutorial.SetTextTutorial(txt1Step0);
        countStepTurorial = 0;
        tutorialMap = 0;
        panelTutorial.objTxtDown.SetActive(true);

        indexTarGet = listIndexArrowLevel1[listIndexArrowLevel1.Count - 1];
    }

    public void SetTut01Map01()
    {
        countStepTurorial = 1;
        panelTutorial.SetTextTutorial(txt1Step1);
        GAManager.TrackEvent("Tutorial","Map1","Introduce1");
    }

    public void SetTut02Map01()
    {
        countStepTurorial = 2;
        panelTutorial.SetTxtUpTimesApear(txt1Step2);
        // Shows the joystick hint, then continues to the movement step after half a second.
        StartCoroutine(SetTut03Map01());
    }

    IEnumerator SetTut03Map01()
    {
        yield return new WaitForSeconds(0.5f);
        Vector3 tempVector = new Vector3(0, 0, 0);
        tempVector.x = 30;
        // Raises the counter from the 2 set just before to 3.
        countStepTurorial++;
        MainManage.instance.uiIngame.panelJoystick.SetActive(true);
        // Parenting here keeps world position, so the local offset set below is what puts the hand
        // 30 units right of the joystick.
        objHandTutorial.transform.SetParent(MainManage.instance.tutorialSceneManager.uiSceneTutorial.objJoystickMove.transform, true);
        objHandTutorial.SetActive(true);
        objHandTutorial.transform.localPosition = tempVector;
        // Lays out the level-1 path, then hands its end cell to the active player tutorial
        // component and switches its processing on.
        SpawnPath(listIndexArrowLevel1, listDirArowLevel1);
        if (defaultTutorial != null)
        {
            defaultTutorial.isProcessTutorial = true;
            defaultTutorial.indexTarGet = indexTarGet;
        }
        else
        {
            ironManTutorial.isProcessTutorial = true;
            ironManTutorial.indexTarGet = indexTarGet;
        }
    }

    /// <summary>
    /// Reveals the place-bomb button, points the hand 80 units right of the bomb circle at normal
    /// scale, and clears the path arrows.
    /// </summary>
    public void SetTut04Map01()
    {
        Vector3 tempVector = new Vector3(0, 0, 0);
        tempVector.x = 80;
        countStepTurorial++;
        MainManage.instance.uiIngame.panelListButton.SetActive(true);
        MainManage.instance.uiIngame.btPlaceBomb.gameObject.SetActive(true);
        objHandTutorial.transform.SetParent(MainManage.instance.tutorialSceneManager.uiSceneTutorial.objCirlePlaceBomb.transform, false);
        objHandTutorial.SetActive(true);
        objHandTutorial.GetComponent<RectTransform>().localPosition = tempVector;
        objHandTutorial.transform.localScale = Vector3.one;
        panelTutorial.SetTextTutorialUp(txt1Step3);
        DisableAllObjArrow();
    }

    public void SetTut05Map01()
    {
        countStepTurorial++;
        panelTutorial.SetTextTutorialUp(txt1Step4);
        objHandTutorial.SetActive(false);
        // Moves the finish marker to cell 89, the spot the player is told to run to.
        SetPositionArrow(objFinshMove.transform, 89);
        objFinshMove.SetActive(true);
        StartCoroutine(SetTutEnd05Map01());
    }

    /// <summary>
    /// After 4.5 seconds, blocks the route, moves on to the skill step and shows the ground effect.
    /// </summary>
    IEnumerator SetTutEnd05Map01()
    {
        yield return new WaitForSeconds(4.5f);
        // Sets the map node just past the target to 1 and shows the wall on that same cell, so
        // grid data and visible wall agree.
        mapControl.listNoteMap[indexTarGet + 1].value = 1;
        SetWallApear(indexTarGet + 1);
        SetTut06Map01();
        objFinshMove.SetActive(false);
        fxGround.SetActive(true);
    }

    public void SetTut06Map01()
    {
        Vector3 tempVector = new Vector3(0, 0, 0);
        tempVector.x = 80;
        countStepTurorial++;
        // If the upper text is still showing, the new message waits one second before replacing
        // it.
        if (panelTutorial.objTextUp.activeSelf)
        {
            StartCoroutine(SetTxtTut06());
        }
        else
        {
            panelTutorial.SetTextTutorialUp(txt1Step6);
        }

        MainManage.instance.uiIngame.btSkill.gameObject.SetActive(true);
        objHandTutorial.transform.SetParent(MainManage.instance.uiIngame.btSkill.gameObject.transform, false);
        objHandTutorial.SetActive(true);

        objHandTutorial.GetComponent<RectTransform>().localPosition = tempVector;
        objHandTutorial.transform.localScale = Vector3.one;
    }

    IEnumerator SetTxtTut06()
    {
        yield return new WaitForSeconds(1.0f);
        panelTutorial.SetTextTutorialUp(txt1Step6);
    }

    /// <summary>
    /// Skill step: hides the hand, restarts processing, moves the finish marker two cells past the
    /// target, shows the joystick hand and highlights every monster.
    /// </summary>
    public void SetTut07Map01()
    {
        countStepTurorial++;
        panelTutorial.SetTextTutorialUp(txt1Step7);
        objHandTutorial.SetActive(false);
        if (defaultTutorial != null)
        {
            defaultTutorial.isProcessTutorial = true;
        }
        else
        {
            ironManTutorial.isProcessTutorial = true;
        }
        SetPositionArrow(objFinshMove.transform, indexTarGet + 2);
        objFinshMove.SetActive(true);
        SethandInMove();
        for (int i = 0; i < MainManage.instance.campaignSceneManager.listMonster.Count; i++)
        {
            // One highlight effect per monster, parented so it follows the monster, 0.4 units
            // above its origin.
            GameObject tempFX = Instantiate(prefabsFXHighlightEnemy);
            tempFX.transform.SetParent(MainManage.instance.campaignSceneManager.listMonster[i].transform);
            tempFX.transform.localPosition = new Vector3(0, 0.4f, 0);
        }
    }

    /// <summary>
    /// Ends the skill phase and hides the ground effect turned on in SetTutEnd05Map01.
    /// </summary>
    public void SetFinishSkill()
    {
        countStepTurorial++;
        fxGround.SetActive(false);
    }

    public void SetTut08Map01()
    {
        countStepTurorial++;
        // Shows the monster prompt, then hides the upper text after three seconds.
        panelTutorial.SetTextTutorialUp(txt1Step9);
        StartCoroutine(DisableObjTxtUp());
    }

    /// <summary>
    /// The optional closeAction runs four seconds later, after the final message is hidden.
    /// </summary>
    public void SetTut11Map01(UnityEngine.Events.UnityAction closeAction = null)
    {
        countStepTurorial++;
        panelTutorial.SetTextTutorial(txt1Step10);
        panelTutorial.objTxtDown.SetActive(true);
        StartCoroutine(SetEndTut01(closeAction));
    }

    IEnumerator SetEndTut01(UnityEngine.Events.UnityAction closeAction)
    {
        yield return new WaitForSeconds(4f);
        panelTutorial.objTxtDown.SetActive(false);
        if (closeAction != null)
        {
            closeAction();
        }
        GAManager.TrackEvent("Tutorial","Map1","Endtut1");
    }

    public void SetTxtTryAgain()
    {
        panelTutorial.SetTextTutorialUp(txt1TryAgain);
        StartCoroutine(DisableObjTxtUp());
    }

    /// <summary>
    /// Hides the upper text after three seconds if it is still active; every call schedules its own
    /// hide, so overlapping calls can close a newer message early.
    /// </summary>
    IEnumerator DisableObjTxtUp()
    {
        yield return new WaitForSeconds(3);
        if (panelTutorial.objTextUp.activeSelf)
        {
            panelTutorial.objTextUp.SetActive(false);
        }
    }

    /// <summary>
    /// First step of map 2: hides the item button, resets the counter to 0 and sets tutorialMap to
    /// 2, which ClickItem1 requires.
    /// </summary>
    public void SetTut00Map02()
    {
        MainManage.instance.tutorialSceneManager.uiSceneTutorial.objItem1.SetActive(false);
        panelTutorial.SetTextTutorial("You are doing really well. Keep your focus and match forward!");
        panelTutorial.objTxtDown.SetActive(true);
        countStepTurorial = 0;
        tutorialMap = 2;
    }

    /// <summary>
    /// Runs once the item is tapped: lets the player move and use the skill again, raises the
    /// counter from 0 to 1, and lays out the first map-2 path with its target.
    /// </summary>
    public void SetTut01Map02()
    {
        CloseObjHand();
        panelTutorial.SetTextTutorialUp(txt3step11);
        if (defaultTutorial != null)
        {
            defaultTutorial.isDontMove = false;
            defaultTutorial.isDontSkill = false;
        }
        else
        {
            ironManTutorial.isDontMove = false;
            ironManTutorial.isDontSkill = false;
        }
        countStepTurorial++;
        SpawnPath(listIndexArrowLevel1Map3, listDirArowLevel1Map3);
        if (defaultTutorial != null)
        {
            defaultTutorial.indexTarGet = indexTarGet;
            defaultTutorial.isProcessTutorial = true;
        }
        else
        {
            ironManTutorial.indexTarGet = indexTarGet;
            ironManTutorial.isProcessTutorial = true;
        }
        indexArrowVertical = indexTarGet + 1;
        GAManager.TrackEvent("Tutorial","Map2","Tap_use_item");
    }

    /// <summary>
    /// Counter to 2: allows bomb placement and points the hand 80 units right of the bomb circle.
    /// </summary>
    public void SetTut02Map02()
    {
        Vector3 tempVector = new Vector3(0, 0, 0);
        tempVector.x += 80;

        countStepTurorial++;
        if (defaultTutorial != null)
        {
            defaultTutorial.isDontPlaceBomb = false;
        }
        else
        {
            ironManTutorial.isDontPlaceBomb = false;
        }
        objHandTutorial.transform.SetParent(MainManage.instance.tutorialSceneManager.uiSceneTutorial.objCirlePlaceBomb.transform, false);
        objHandTutorial.transform.localPosition = tempVector;
        objHandTutorial.SetActive(true);
        panelTutorial.SetTextTutorialUp(txt3step2);
        DisableAllObjArrow();
    }

    /// <summary>
    /// Leaves the counter unchanged: lays the escape path, passes its target on and blocks bomb
    /// placement again.
    /// </summary>
    public void SetTut022Map02()
    {
        SpawnPath(listIndexArrowLevel2Map3, listDirArowLevel2Map3);
        if (defaultTutorial != null)
        {
            defaultTutorial.indexTarGet = indexTarGet;
            defaultTutorial.isProcessTutorial = true;
        }
        else
        {
            ironManTutorial.indexTarGet = indexTarGet;
            ironManTutorial.isProcessTutorial = true;
        }
        panelTutorial.SetTextTutorialUp(txt3step21);
        if (defaultTutorial != null)
        {
            defaultTutorial.isDontPlaceBomb = true;
        }
        else
        {
            ironManTutorial.isDontPlaceBomb = true;
        }
        GAManager.TrackEvent("Tutorial","Map2","Drop_item");
    }

    /// <summary>
    /// Counter to 3, which is the value ClickBtActiveBomberTimer waits for; points the hand at the
    /// timer circle.
    /// </summary>
    public void SetTut03Map02()
    {
        Vector3 tempVector = new Vector3(0, 0, 0);
        tempVector.x += 80;
        objHandTutorial.transform.SetParent(MainManage.instance.tutorialSceneManager.uiSceneTutorial.objCirleActiveTimer.transform, false);
        objHandTutorial.transform.localPosition = tempVector;
        objHandTutorial.SetActive(true);
        countStepTurorial++;
        DisableAllObjArrow();
        panelTutorial.SetTextTutorialUp(txt3step3);
    }

    /// <summary>
    /// Counter to 4: hides the vertical arrow, shows the clearing message on a timed hide and
    /// allows bombs again.
    /// </summary>
    public void SetTut04Map02()
    {
        countStepTurorial++;
        objArrowDirVertical.SetActive(false);
        panelTutorial.SetTextTutorialUp(txt3Step5);
        panelTutorial.DisableObjTxtUpWithTimer();
        if (defaultTutorial != null)
        {
            defaultTutorial.isDontPlaceBomb = false;
        }
        else
        {
            ironManTutorial.isDontPlaceBomb = false;
        }
        GAManager.TrackEvent("Tutorial","Map2","Good item");
    }

    /// <summary>
    /// Puts the vertical arrow over the given cell with a warning, then hides both arrow and text
    /// after 1.5 seconds.
    /// </summary>
    public void SetTut05Map02(int index)
    {
        panelTutorial.SetTextTutorialUp(txt3Step6);
        GAManager.TrackEvent("Tutorial","Map2","Bad item");
        SetPosArrowVertical(objArrowDirVertical.transform, index);
        objArrowDirVertical.SetActive(true);
        StartCoroutine(EndStepMap2());
    }

    IEnumerator EndStepMap2()
    {
        yield return new WaitForSeconds(1.5f);
        objArrowDirVertical.SetActive(false);
        panelTutorial.objTextUp.SetActive(false);
    }

    public void SetTutEndMap02()
    {
        GAManager.TrackEvent("Tutorial","Map2","Endtut2");
    }

    public void ClickItem1()
    {
        // Only advances from map 2 step 0; later taps do nothing here, since the counter has
        // already moved on.
        if (tutorialMap == 2 && countStepTurorial == 0)
        {
            SetTut01Map02();
        }
    }

    //Step0 Map2
    public void Step0Map2()
    {
        // Points the vertical arrow at cell 126 while the item hint is shown.
        panelTutorial.SetTextTutorialUp(txt3Step4);
        SetPosArrowVertical(objArrowDirVertical.transform, 126);
        objArrowDirVertical.SetActive(true);
    }

    /// <summary>
    /// Introduces the timed bomb: freezes movement and bomb placement but leaves the skill on,
    /// stops the player in idle, and puts the hand 30 units right and up on the item button.
    /// </summary>
    public void CloseStep0Map2()
    {
        Vector3 tempVector = new Vector3(0, 0, 0);
        tempVector.x += 30;
        tempVector.y += 30;
        objArrowDirVertical.SetActive(false);
        panelTutorial.SetTextTutorialUp(txt3Step1);
        MainManage.instance.tutorialSceneManager.uiSceneTutorial.objItem1.SetActive(true);
        if (defaultTutorial != null)
        {
            defaultTutorial.isDontMove = true;
            defaultTutorial.isDontPlaceBomb = true;
            defaultTutorial.isDontSkill = false;
            defaultTutorial.aniController.Idle();
        }
        else
        {
            ironManTutorial.isDontMove = true;
            ironManTutorial.isDontPlaceBomb = true;
            ironManTutorial.isDontSkill = false;
            ironManTutorial.aniController.Idle();
        }
        objHandTutorial.transform.SetParent(MainManage.instance.tutorialSceneManager.uiSceneTutorial.objItem1.transform, false);
        objHandTutorial.transform.localPosition = tempVector;
        objHandTutorial.SetActive(true);
    }

    public void ClickBtActiveBomberTimer()
    {
        // Acts only on map 2 at step 3, after SetTut03Map02; it lifts every restriction and hides
        // the hand but leaves the counter as it is.
        if (tutorialMap == 2 && countStepTurorial == 3)
        {
            if (defaultTutorial != null)
            {
                defaultTutorial.isDontUseItem = false;
                defaultTutorial.playerState.isMove = true;
                defaultTutorial.isDontMove = false;
                defaultTutorial.isDontPlaceBomb = false;
            }
            else
            {
                ironManTutorial.isDontUseItem = false;
                ironManTutorial.playerState.isMove = true;
                ironManTutorial.isDontMove = false;
                ironManTutorial.isDontPlaceBomb = false;
            }
            objHandTutorial.SetActive(false);
            panelTutorial.SetTextTutorialUp(txt3Step5);
            panelTutorial.DisableObjTxtUpWithTimer();
            GAManager.TrackEvent("Tutorial","Map2","Active_Item");
        }
    }

    /// <summary>
    /// Same lookup as SetPositionArrow but with y set to 0.8, so the arrow floats above the cell.
    /// </summary>
    public void SetPosArrowVertical(Transform inputTrans, int indexArrow)
    {
        tempDirArrow.x = mapControl.listPositionCell[indexArrow].x;
        tempDirArrow.y = 0.8f;
        tempDirArrow.z = mapControl.listPositionCell[indexArrow].z;
        inputTrans.position = tempDirArrow;
    }

    /// <summary>
    /// Moves the hand onto the bomb circle without changing whether it is active.
    /// </summary>
    void SetHandInPlaceBomb()
    {
        Vector3 tempVector = new Vector3(0, 0, 0);
        tempVector.x += 80;
        objHandTutorial.transform.SetParent(MainManage.instance.tutorialSceneManager.uiSceneTutorial.objCirlePlaceBomb.transform, false);
        objHandTutorial.transform.localPosition = tempVector;
    }

    /// <summary>
    /// Puts the hand on the joystick while keeping world position, then sets a 30-unit offset and
    /// scales it to 0.4.
    /// </summary>
    public void SethandInMove()
    {
        Vector3 tempVector = new Vector3(0, 0, 0);
        tempVector.x = 30;
        objHandTutorial.transform.SetParent(MainManage.instance.tutorialSceneManager.uiSceneTutorial.objJoystickMove.transform, true);
        objHandTutorial.SetActive(true);
        objHandTutorial.transform.localPosition = tempVector;
        objHandTutorial.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
    }

    /// <summary>
    /// Parents without keeping world position, so the 80-unit offset and unit scale are relative to
    /// the skill button.
    /// </summary>
    public void SetHandInSkill()
    {
        Vector3 tempVector = new Vector3(0, 0, 0);
        tempVector.x = 80;
        objHandTutorial.transform.SetParent(MainManage.instance.uiIngame.btSkill.gameObject.transform, false);
        objHandTutorial.SetActive(true);
        objHandTutorial.GetComponent<RectTransform>().localPosition = tempVector;
        objHandTutorial.transform.localScale = Vector3.one;
        objHandTutorial.SetActive(true);
    }
}
