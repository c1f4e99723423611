/*
 * Plays a reward burst: five pooled items pop up around a point, fly to a target with a coin sound
 * each, and shrink away, and the target's animator replays as each one arrives.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LobbyEffectReceive : MonoBehaviour {
    public GameObject[] gItems;
    public Transform target;
    public Animator animTarget;
    public Text txtValue;
    public Text txtBonus;
    public float speed;
    public float timeScaleAppear;
    public float rangeAppear;

    private int count;

    public void AddValue(Vector3 pos) {
        // The burst always uses gItems[4] down to gItems[0], so gItems needs at least five
        // entries.
        count = 5;
        StartCoroutine(WaitToShowItem(pos));
    }

    [ContextMenu("Test")]
    public void Test() {
        AddValue(new Vector3(transform.position.x + Random.Range(-60, 60), transform.position.y + Random.Range(-20, 20), 0));
    }

    IEnumerator WaitToShowItem(Vector3 pos) {
        int count = this.count;
        while (true) {
            count--;
            GameObject gObj = gItems[count];

            gObj.transform.position = new Vector3(pos.x + Random.Range(-rangeAppear, rangeAppear), pos.y + Random.Range(-rangeAppear, rangeAppear), gObj.transform.parent.position.z);
            gObj.transform.localScale = Vector3.zero;
            float distance = Vector3.Distance(gObj.transform.position, target.position);
            // Flight time grows with distance: 300 units at speed 600 gives a timeMove of 0.5 and
            // a shrink of 0.4 seconds.
            float timeMove = (distance / speed);
            float timeScaleHide = timeMove - 0.1f;
            gObj.SetActive(true);
            LeanTween.scale(gObj, new Vector3(1.2f, 1.2f, 1.2f), timeScaleAppear).setEase(LeanTweenType.easeInOutBack);
            LeanTween.move(gObj, target.transform.position, timeMove).setDelay(timeScaleAppear + 0.6f).setOnComplete((object OnDone) => {
                animTarget.Play(0);
            });
            // Shrinking starts 0.2 seconds after the flight begins and lasts 0.1 seconds less than
            // the flight, so it finishes 0.1 seconds after the item lands.
            LeanTween.scale(gObj, Vector3.zero, timeScaleHide).setDelay(timeScaleAppear + 0.8f).setOnComplete((object OnDone) => {
                gObj.SetActive(false);
            });
            SoundManager.instance.PlayFxSound("Coin");
            // Breaking here skips the pause after the last item.
            if (count == 0) {
                break;
            }
            yield return new WaitForSeconds(Random.Range(0.05f, 0.1f));
        }
    }
}
