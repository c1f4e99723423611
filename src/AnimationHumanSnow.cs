/*
 * Gives the Animator a random idle variant from 0 to 3, then fires the idle trigger after a random
 * 10 to 25 seconds, picking a new wait each time.
 */
using UnityEngine;

public class AnimationHumanSnow : MonoBehaviour
{
    int numAni;
    Animator ani;
    float timeRun;
    private void Start()
    {
        ani = GetComponent<Animator>();
        numAni = Random.Range(0, 4);
        ani.SetInteger("idle",numAni);
        numAni = Random.Range(10, 26);
    }
    void Update () {
        timeRun += Time.deltaTime;
        if (timeRun > numAni)
        {
            ani.SetTrigger("isTriggerIdle");
            timeRun = 0;
            numAni = Random.Range(10, 26);
        }
	}
}
