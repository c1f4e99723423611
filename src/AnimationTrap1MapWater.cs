/*
 * Fires the Animator's idle trigger about every five seconds of physics time.
 */
using UnityEngine;

public class AnimationTrap1MapWater : MonoBehaviour
{
    private float timeWait = 5;
    private float time;
    public Animator ani;
    void FixedUpdate()
    {
        if (time > timeWait)
        {
            time = 0;
            ani.SetTrigger("isIdle");
        }
        // The count goes up after the check, so the trigger fires on the first step once the time
        // is past five seconds.
        time += Time.fixedDeltaTime;
    }
}
