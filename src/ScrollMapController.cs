/*
 * Turns a level map by vertical mouse or touch drags: each drag frame rotates mapTran about its x
 * axis and the arrowCheck marker about z by the same angle, kept within the firstPos to endPos
 * range of the marker's angle. On release, a glide speed from the drag length and duration keeps
 * the map turning while it decays each frame. The marker's angle also stands for the map's
 * position: CheckActiveModel reads it to pick rain or snow and ice or clay models, writing
 * typeModelMap and the effect objects on UIChooseLevelController.instance, and CheckLevelPos sets
 * both rotations directly for a level. Awake publishes the instance, and Update does nothing until
 * isAllowMove is set.
 */
using UnityEngine;
using System.Collections.Generic;
public class ScrollMapController : MonoBehaviour
{
    public static ScrollMapController instance;

    public Transform mapTran;
    public float[] rotateArrow;
    public float[] rotateLevelMap;

    public List<GameObject> listModelIce;
    public List<GameObject> listModelClay;

    /// <summary>
    /// rotate z arrowCheck
    /// </summary>
    public float firstPos, endPos = 240, speed;

    public Transform arrowCheck;

    public bool isAllowMove;

    public float distanceOfElement;

    public float posCenter;
    public List<Transform> listElementTras;
    public Transform bodyMap, center;
    public Camera cam;
    public float minSwipeDistance = 2;
    public bool isAllowClick = true;
    public float detalDistanceStopClick = 0.01f;
    public List<float> listPosElemt = new List<float>();
    Vector2 posInputTouchFisrt = Vector2.zero;
    Vector2 tempVector2 = Vector2.zero;
    bool isStartTouch;
    bool isClick;
    bool isSwipe;
    bool isFinishTouch;
    float tempFloat;
    int tempInt;
    Vector2 posPre = Vector2.zero;
    float distaceMove;

    float maxXLeft, maxRight;
    Vector3 tempVector3 = Vector3.zero;
    float maxX = 6.0f, minX = -6.0f, maxY = 2.6f, minY = -2.6f;
    Vector3 tempVector = Vector3.zero;
    // PRIVATE
    int totalElement, indexNearCenter;

    float distanceMin;

    Vector3 firstRotation;

    float timeMove;
    float beginMovePos, endMovePos;
    float speedMove;

    bool isMove;
    #region MONOBEHIVIOR
    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (!isAllowMove)
            return;

        if (isMove)
        {
            // Glide after release: speedMove drops by 0.5 before each step, and each step turns by
            // distaceMove / 10 * speedMove degrees, so with distaceMove 1 and speedMove 2 the
            // steps are 0.15, 0.1, 0.05 and 0, and then the glide stops. It also stops as soon as
            // the shifted angle leaves the firstPos to endPos range.
            if ((arrowCheck.localEulerAngles.z >= (firstPos + (distaceMove / 10 * speedMove)))
                &&
                (arrowCheck.localEulerAngles.z <= (endPos + (distaceMove / 10 * speedMove))))
            {

                speedMove = speedMove - 0.5f;

                mapTran.Rotate(-(distaceMove / 10) * speedMove, 0, 0);
                arrowCheck.Rotate(0, 0, -(distaceMove / 10) * speedMove);

                if (speedMove <= 0)
                {
                    isMove = false;
                }
            }
            else
            {
                isMove = false;
            }
        }

        if (isStartTouch)
        {
            // timeMove counts how long the current press has been held, for the glide speed on
            // release.
            timeMove += Time.deltaTime;
        }

        if (Input.GetMouseButtonDown(0))
        {
            tempVector3 = cam.ScreenToWorldPoint(Input.mousePosition);
            posInputTouchFisrt.x = tempVector3.x;
            posInputTouchFisrt.y = tempVector3.y;

            posPre = posInputTouchFisrt;

            isStartTouch = true;
            isClick = true;
            isFinishTouch = false;

            beginMovePos = posPre.y;

            timeMove = 0;

            // Clearing isMove here stops any glide still running from the previous release.
            isMove = false;
        }

        if (Input.GetMouseButton(0))
        {
            if (isStartTouch)
            {
                tempVector3 = cam.ScreenToWorldPoint(Input.mousePosition);
                tempVector2.x = tempVector3.x;
                tempVector2.y = tempVector3.y;
                if (isClick)
                {
                    tempFloat = Helper.GetDistanceVector2(tempVector2.x, tempVector2.y, posInputTouchFisrt.x,
                        posInputTouchFisrt.y);
                }
                // A press counts as a click until the pointer has moved more than
                // detalDistanceStopClick world units from where it went down; after that it is a
                // swipe.
                if (isClick && tempFloat > detalDistanceStopClick)
                {
                    isClick = false;
                    isSwipe = true;
                }
                if (isSwipe)
                {
                    // distaceMove here is the vertical world movement since the previous frame,
                    // and isAllowClick is cleared while that step is larger than minSwipeDistance
                    // in either direction.
                    distaceMove = (tempVector2.y - posPre.y);
                    posPre = tempVector2;


                    if ((distaceMove <= minSwipeDistance) && (distaceMove >= -minSwipeDistance))
                    {
                        isAllowClick = true;
                    }
                    else
                    {
                        isAllowClick = false;
                    }

                    // The rotation is applied only when the arrow's z angle, shifted by the
                    // planned step, stays between firstPos and endPos; otherwise Update returns at
                    // once and skips CheckActiveModel for this frame.
                    if ((arrowCheck.localEulerAngles.z <= (endPos + (distaceMove * speed)))
                    &&
                    (arrowCheck.localEulerAngles.z >= (firstPos + (distaceMove * speed))))
                    {

                        mapTran.Rotate(-(distaceMove * speed / 1), 0, 0);
                        arrowCheck.Rotate(0, 0, -(distaceMove * speed));
                    }
                    else
                    {
                        return;
                    }
                    CheckActiveModel();
                }

            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            isStartTouch = false;
            isFinishTouch = true;
            isAllowClick = true;

            endMovePos = posPre.y;

            // A drag from y 0 to y 2 held for 0.5 s gives distaceMove 1 and speedMove 2, which the
            // glide at the top of Update then uses.
            distaceMove = (endMovePos - beginMovePos) / 2;

            speedMove = Mathf.Abs(distaceMove) / timeMove;

            isMove = true;
        }
    }

    #endregion
    public void CheckLevelPos(int level)
    {
        // Levels are grouped in fives, each group taking one entry of rotateLevelMap and
        // rotateArrow: level 12 uses index 2, levels 36 and up use index 7, and anything at or
        // below 5 uses index 0, so both arrays need eight entries.
        if (level <= 5)
        {
            mapTran.localRotation = Quaternion.Euler(rotateLevelMap[0], 0, 0);
            arrowCheck.localRotation = Quaternion.Euler(0, 0, rotateArrow[0]);
        }
        if (level >= 6 && level <= 10)
        {
            mapTran.localRotation = Quaternion.Euler(rotateLevelMap[1], 0, 0);
            arrowCheck.localRotation = Quaternion.Euler(0, 0, rotateArrow[1]);
        }
        if (level >= 11 && level <= 15)
        {
            mapTran.localRotation = Quaternion.Euler(rotateLevelMap[2], 0, 0);
            arrowCheck.localRotation = Quaternion.Euler(0, 0, rotateArrow[2]);
        }
        if (level >= 16 && level <= 20)
        {
            mapTran.localRotation = Quaternion.Euler(rotateLevelMap[3], 0, 0);
            arrowCheck.localRotation = Quaternion.Euler(0, 0, rotateArrow[3]);
        }
        if (level >= 21 && level <= 25)
        {
            mapTran.localRotation = Quaternion.Euler(rotateLevelMap[4], 0, 0);
            arrowCheck.localRotation = Quaternion.Euler(0, 0, rotateArrow[4]);
        }
        if (level >= 26 && level <= 30)
        {
            mapTran.localRotation = Quaternion.Euler(rotateLevelMap[5], 0, 0);
            arrowCheck.localRotation = Quaternion.Euler(0, 0, rotateArrow[5]);
        }
        if (level >= 31 && level <= 35)
        {
            mapTran.localRotation = Quaternion.Euler(rotateLevelMap[6], 0, 0);
            arrowCheck.localRotation = Quaternion.Euler(0, 0, rotateArrow[6]);
        }
        if (level >= 36)
        {
            mapTran.localRotation = Quaternion.Euler(rotateLevelMap[7], 0, 0);
            arrowCheck.localRotation = Quaternion.Euler(0, 0, rotateArrow[7]);
        }
}
public void ActiveModel(Type_Model_Map type)
{
// Shows one list of models and hides the other; any other type value changes nothing.
switch (type)
{
    case Type_Model_Map.MAP_ICE:
        for (int i = 0; i < listModelIce.Count; i++)
        {
            listModelIce[i].SetActive(true);
        }
        for (int i = 0; i < listModelClay.Count; i++)
        {
            listModelClay[i].SetActive(false);
        }
        break;
    case Type_Model_Map.MAP_CLAY:
        for (int i = 0; i < listModelIce.Count; i++)
        {
            listModelIce[i].SetActive(false);
        }
        for (int i = 0; i < listModelClay.Count; i++)
        {
            listModelClay[i].SetActive(true);
        }
        break;
    default:
        break;
}
       
    }
    public void CheckActiveModel()
    {
        // An arrowCheck z angle at or above 115 shows rain, and below it shows snow; each branch
        // acts only when the wanted effect is not already active, so calling this every drag frame
        // does not reset them.
        if (arrowCheck.localEulerAngles.z >= 115)
        {
            if (!UIChooseLevelController.instance.fxRain.activeInHierarchy)
            {
                UIChooseLevelController.instance.fxRain.SetActive(true);
                UIChooseLevelController.instance.fxSnow.SetActive(false);
            }
        }
        if (arrowCheck.localEulerAngles.z < 115)
        {
            if (!UIChooseLevelController.instance.fxSnow.activeInHierarchy)
            {
                UIChooseLevelController.instance.fxRain.SetActive(false);
                UIChooseLevelController.instance.fxSnow.SetActive(true);
            }
        }
        // The same angle switches the map models at 87: clay at or above, ice below, with the
        // shared typeModelMap updated first so that ActiveModel runs only on a change.
        if (arrowCheck.localEulerAngles.z >= 87)
        {
            if (UIChooseLevelController.instance.typeModelMap == Type_Model_Map.MAP_ICE)
            {
                UIChooseLevelController.instance.typeModelMap = Type_Model_Map.MAP_CLAY;
               ActiveModel(UIChooseLevelController.instance.typeModelMap);
            }
        }
        if (arrowCheck.localEulerAngles.z < 87)
        {
            if (UIChooseLevelController.instance.typeModelMap == Type_Model_Map.MAP_CLAY)
            {
                UIChooseLevelController.instance.typeModelMap = Type_Model_Map.MAP_ICE;
                ActiveModel(UIChooseLevelController.instance.typeModelMap);
            }
        }
    }
}
