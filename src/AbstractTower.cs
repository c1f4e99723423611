/*
 * A destructible tower whose health bar and break animation follow its hit points. HP subtracts
 * damage while the tower stands, clamps at zero and calls Die; otherwise Effect picks one of four
 * break stages. Die shows the destroy effect, blocks further damage and, after a delay, hides the
 * ice effect. Revive undoes all of this at full health.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AbstractTower : MonoBehaviour
{
    public GameObject txtTut;
    public GameObject g_Tut;
    public Image imgHp;
    public GameObject effectDestroy;
    public GameObject effectFXIce;
    public Animator animator;
    public float hp;
    public float hpBase;
    private bool isDie = false;
    private int indexBreak = 0;

    /// <summary>
    /// Created once, so every Finish coroutine reuses the same 1.3 second wait.
    /// </summary>
    private WaitForSeconds timeFinish = new WaitForSeconds(1.3f);


    public void Revive()
    {
        hp = hpBase;
        Effect();
        imgHp.fillAmount = hp / hpBase;
        effectDestroy.SetActive(false);
        effectFXIce.SetActive(true);
        isDie = false;
    }

    public virtual void HP(float _hp)
    {
        if(!isDie)
        {
            hp -= _hp;

            if (hp <= 0)
            {
                hp = 0;
                Die();
            }
            else
            {
                Effect();
            }

        }

        // The fill is refreshed even when the tower is already dead, so it stays at zero.
        imgHp.fillAmount = hp / hpBase;
    }

    /// <summary>
    /// Checks quarters of hpBase from lowest up. With hpBase 100 and hp 40, 40 is above 25 but at
    /// most 50, so the stage is 2.
    /// </summary>
    public virtual void Effect() // Hieu ứng tháp vỡ
    {
        if (hp <= hpBase * 0.25f)
        {
            indexBreak = 3;
        }
        else if (hp <= hpBase * 0.5f)
        {
            indexBreak = 2;
        }
        else if (hp <= hpBase * 0.75f)
        {
            indexBreak = 1;
        }
        else
        {
            indexBreak = 0;
        }

        animator.SetInteger("break", indexBreak);

    }

    public virtual void Die() // Chết tháp
    {
        effectDestroy.SetActive(true);
        isDie = true;
        StartCoroutine(Finish());
    }

    public IEnumerator Finish()
    {
        yield return timeFinish;
        effectFXIce.SetActive(false);
    }
}
