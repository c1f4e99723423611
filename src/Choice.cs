/*
 * Drives one card of a horizontal snap carousel, tilting it, pushing it back in depth and tinting
 * it by its slot relative to the centered card. When the carousel finishes snapping,
 * OnComplateSnap reads the center, left and right indices from the shared HorizontalScrollSnap and
 * sets fixed pose values for that slot. While a touch is tracked, Update recomputes the pose every
 * frame from the card's world x. It interpolates between those same values, so cards move
 * continuously during a drag. After a snap, only the centered card's button is interactable, and a
 * click calls into Home.
 */
using UnityEngine;
using UnityEngine.UI;

public class Choice : MonoBehaviour
{
    // --------------------------------------------------------------
    public int id;
    public Image border;
    public Image main;
    public HorizontalScrollSnap snap;

    private Button bt;
    private Vector3 angle = Vector3.zero;
    private int idCenter;         //id o giua
    private int idLeft;
    private int idRight;
    private float distance;
    /// <summary>
    /// World x distance treated as one slot: at x = ±52.387 the drag formulas give the neighbor
    /// pose, at ±104.774 the outer pose.
    /// </summary>
    private float tempDistance = 52.387f;
    private bool isComplete;
    private bool isTouch;    //trang thai nham xac dinh thay doi khi touch
    private RectTransform rec;
    private float tempRectTransformZ;
    private float angleBegin = 1000;
    private float angleNext;
    private float zBegin;
    private float zNext;
    private float xBegin;
    private bool isInit;

    /// <summary>
    /// Start sets the alphas: colorHide (border) becomes transparent white, colorGray black at 0.6,
    /// and colorWhite is main's own color made transparent.
    /// </summary>
    private Color colorHide = Color.white;
    private Color colorGray = Color.black;
    private Color colorWhite = Color.black;
    /// <summary>
    /// Seconds accumulated toward ending touch tracking; see the release check in Update.
    /// </summary>
    private float timeRun = 0f;
    // --------------------------------------------------------------



    // Use this for initialization
    void Start()
    {
        // Subscribing here makes every later snap completion reposition this card, so snap must be
        // assigned before Start runs.
        snap.onSnapComplete += OnComplateSnap;
        bt = GetComponent<Button>();
        bt.onClick.AddListener(Click);
        // Keeps the starting x and z rotations; later code only rewrites angle.y before writing
        // the whole vector back.
        angle = transform.eulerAngles;
        rec = GetComponent<RectTransform>();
        colorWhite = main.color;
        colorWhite.a = 0f;
        colorGray.a = 0.6f;
        colorHide.a = 0f;

    }

    /// <summary>
    /// Stores the begin values and the difference to the next values; for example, angles 10 and 40
    /// store 10 and 30.
    /// </summary>
    void SetInfoList(float angleBegin, float angleNext, float zBegin, float zNext)
    {
        this.angleBegin = angleBegin;
        this.angleNext = angleNext - angleBegin;
        this.zBegin = zBegin;
        this.zNext = zNext - zBegin;

    }

    /// <summary>
    /// Builds vectors component by component; callers use them to rewrite only localPosition.z
    /// while keeping x and y.
    /// </summary>
    Vector2 SetVector(float x, float y)
    {
        Vector2 temp = Vector2.zero;
        temp.x = x;
        temp.y = y;
        return temp;
    }
    Vector3 SetVector(float x, float y, float z)
    {
        Vector3 temp = Vector3.zero;
        temp.x = x;
        temp.y = y;
        temp.z = z;
        return temp;
    }

    /// <summary>
    /// Snaps this card to its slot's fixed pose: the center card sits at depth 0 with no tilt,
    /// neighbors at depth 75 tilted ±25, and farther cards at depth 290 tilted ±33.
    /// </summary>
    void OnComplateSnap()
    {
        isComplete = true;
        idCenter = snap.GetListIndexOfCurrentCenter();
        idLeft = snap.GetIndexLeftOfCenter(idCenter);
        idRight = snap.GetIndexRightOfCenter(idCenter);

        
        // Pivot is reset to the middle so the y rotation turns the card about its center.
        rec.pivot = SetVector(0.5f, 0.5f);

        if (id == idCenter)
        {
            bt.interactable = true;
            // A transparent main overlay leaves the centered card untinted.
            main.color = colorWhite;
            rec.localPosition = SetVector(rec.localPosition.x, rec.localPosition.y, 0);

            angle.y = 0;
            // The shared particle object is shown for the centered card and hidden again on the
            // next press in Update.
            snap.particle.SetActive(true);
            tempDistance = 52.387f;
        }
        else if (id == idLeft)
        {
            bt.interactable = false;
            main.color = colorGray;
            rec.localPosition = SetVector(rec.localPosition.x, rec.localPosition.y, 75);

            angle.y = 25;
        }
        else if (id == idRight)
        {
            main.color = colorGray;
            bt.interactable = false;
            rec.localPosition = SetVector(rec.localPosition.x, rec.localPosition.y, 75);

            angle.y = -25;
        }
        else if (id == snap.GetIndexRightRightOfCenter(idRight))
        {
            // This is the card two slots right of center; GetIndexRightRightOfCenter is given the
            // right index, not the center one.
            main.color = colorGray;
            bt.interactable = false;
            rec.localPosition = SetVector(rec.localPosition.x, rec.localPosition.y, 290);

            angle.y = -33;
        }
        else
        {
            // Every remaining card, on the left or further out, gets the mirrored outer pose with
            // +33 tilt.
            main.color = colorGray;
            bt.interactable = false;

            angle.y = 33;
            rec.localPosition = SetVector(rec.localPosition.x, rec.localPosition.y, 290);
        }


        // Applied once after the branches, so each case only sets angle.y.
        transform.eulerAngles = angle;
        isComplete = false;
    }
    //bat dau danh
    public void Click()
    {


        // Both cases call the same method, so the card's id does not change what a click does.
        switch (id)
        {
            case 0:
                Home.instance.Choise();
                break;
            default:
                Home.instance.Choise();
                break;

        }
    }

    // Update is called once per frame
    void Update()
    {

        // A press anywhere starts drag tracking for every card and hides the center particle.
        if (Input.GetMouseButtonDown(0))
        {
            if (!isTouch)
            {
                isTouch = true;
            }
            if (snap.particle.activeInHierarchy)
            {
                snap.particle.SetActive(false);
            }

        }
        if (Input.GetMouseButtonUp(0))
        {
            if (isTouch)
            {
                // GetMouseButtonUp is true only on the release frame, so timeRun grows by one
                // frame's delta per release; tracking stops once the sum passes 2 seconds.
                timeRun += Time.deltaTime;
                if (timeRun > 2f)
                {
                    isTouch = false;
                    timeRun = 0;
                }

            }

        }
        if (isTouch)
        {
            // With T = tempDistance, the formulas below reproduce the snapped poses at x = 0, ±T
            // and ±2T, so a drag blends smoothly into the snap result.
            distance = transform.position.x;
            if (id == idCenter)
            {
                // Example at x = T/2 ≈ 26.19: gray alpha 0.3, border alpha 0.5, tilt -12.5, depth
                // 37.5; signed x makes left and right drags tilt opposite ways.
                colorGray.a = 0.6f * Mathf.Abs(distance / tempDistance);
                colorHide.a = 1f - Mathf.Abs(distance / tempDistance);

                angle.y = -25f * (distance) / tempDistance;
                tempRectTransformZ = 75f * (Mathf.Abs(distance / tempDistance));

                rec.localPosition = SetVector(rec.localPosition.x, rec.localPosition.y, tempRectTransformZ);

                transform.eulerAngles = angle;
                border.color = colorHide;


                main.color = colorGray;
            }
            else if (id == idRight)
            {

                // Past one slot to the right the card heads to the outer pose: at x = 1.5T tilt is
                // -29 and depth 182.5, and at 2T it reaches -33 and 290.
                if (distance > tempDistance)
                {
                    colorHide.a = 0;
                    colorGray.a = 0.6f;
                    angle.y = -25 - 8 * (distance - tempDistance) / tempDistance;
                    tempRectTransformZ = 75f + 215f * (distance - tempDistance) / tempDistance;
                }
                else
                {
                    // Between center and one slot: at x = 0 the border is fully shown with tilt 0
                    // and depth 0, matching the center pose.
                    colorHide.a = 1 - distance / tempDistance;
                    colorGray.a = 0.6f * distance / tempDistance;
                    angle.y = -25 - 25 * (distance - tempDistance) / tempDistance;
                    tempRectTransformZ = 75f + 75f * (distance - tempDistance) / tempDistance;
                }
                border.color = colorHide;

                main.color = colorGray;

                rec.localPosition = SetVector(rec.localPosition.x, rec.localPosition.y, tempRectTransformZ);

                transform.eulerAngles = angle;
            }
            else if (id == idLeft)
            {
                // Mirror of the right branch using x + T; at x = -T/2, border alpha 0.5, gray 0.3,
                // tilt 12.5, depth 37.5.
                if (distance > -tempDistance)
                {
                    colorHide.a = 1 + distance / tempDistance;
                    colorGray.a = -0.6f * distance / tempDistance;
                    angle.y = 25 - 25 * (distance + tempDistance) / tempDistance;
                    tempRectTransformZ = 75f - 75f * (distance + tempDistance) / tempDistance;
                }
                else
                {
                    colorHide.a = 0;
                    colorGray.a = 0.6f;
                    angle.y = 25 - 8 * (distance + tempDistance) / tempDistance;
                    tempRectTransformZ = 75f - 215f * (distance + tempDistance) / tempDistance;
                }
                border.color = colorHide;

                main.color = colorGray;

                rec.localPosition = SetVector(rec.localPosition.x, rec.localPosition.y, tempRectTransformZ);

                transform.eulerAngles = angle;
            }
            else
            {
                // Inside two slots, outer cards follow the neighbor slope, so x = T gives -25 and
                // 75; beyond two slots the tilt stays at -33 while depth grows 260 per slot.
                if (distance > 0)
                {
                    if (distance < tempDistance * 2)
                    {
                        angle.y = -33 - 8 * (distance - tempDistance * 2) / tempDistance;
                        tempRectTransformZ = 290f + 215f * (distance - tempDistance * 2) / tempDistance;
                    }
                    else
                    {
                        angle.y = -33;
                        tempRectTransformZ = 290f + 260f * (distance - tempDistance * 2) / tempDistance;
                    }
                    colorGray.a = 0.6f;
                    rec.localPosition = SetVector(rec.localPosition.x, rec.localPosition.y, tempRectTransformZ);

                    transform.eulerAngles = angle;
                    main.color = colorGray;
                }
                else
                {
                    // The negative side mirrors the positive side using x + 2T.
                    if (distance > -tempDistance * 2)
                    {
                        angle.y = 33 - 8 * (distance + tempDistance * 2) / tempDistance;
                        tempRectTransformZ = 290f - 215f * (distance + tempDistance * 2) / tempDistance;
                    }
                    else
                    {
                        angle.y = 33;
                        tempRectTransformZ = 290f - 260f * (distance + tempDistance * 2) / tempDistance;
                    }
                    colorGray.a = 0.6f;

                    rec.localPosition = SetVector(rec.localPosition.x, rec.localPosition.y, tempRectTransformZ);
                    transform.eulerAngles = angle;
                    main.color = colorGray;
                }

            }

        }

    }
}
