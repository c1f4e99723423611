/*
 * Counts a time in seconds down to zero, updates its text every frame and turns gKim by 45 degrees
 * every three seconds, then deactivates its own GameObject. Init starts the clock, or hides it at
 * once for a non-positive time. Update does not run while the object is inactive, so a hidden
 * clock stays frozen until the next Init.
 */
using UnityEngine;
using UnityEngine.UI;
using Blue;

public class UILobbyClock : MonoBehaviour {
    public GameObject gKim;
    public Text txtTime;
    public float time;
    float lastRotate;
    float timeRotate;

    // Update is called once per frame
    void Update () {
        if(time > 0)
        {
            time -= Time.deltaTime;
            timeRotate -= Time.deltaTime;
            txtTime.text = Common.SecondToString(time);

            // Rotation steps add up: after 9 seconds, lastRotate is -135.
            if (timeRotate <= 0)
            {
                timeRotate = 3;
                lastRotate -= 45;
                gKim.transform.localEulerAngles = new Vector3(0, 0, lastRotate);
            }

            if (time <= 0)
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void Init(float time)
    {
        if(time <= 0)
        {
            gameObject.SetActive(false);
            return;
        }

        this.time = time;

        // Resets the hand angle to 0 and the step timer to 3 seconds, so each new countdown starts
        // from the same pose.
        lastRotate = 0;
        timeRotate = 3;
        gKim.transform.localEulerAngles = new Vector3(0, 0, lastRotate);
        gameObject.SetActive(true);
    }
}
