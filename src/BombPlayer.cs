using UnityEngine;

/// <summary>
/// The hero's bomb in campaign, tutorial and PVE. The fuse counts timeWait up to timeExplosion;
/// a neighbour's blast or the end of a rocket flight sets isCheckExplosion and it goes off at
/// once. After the blast it goes back to the pool bombPlayerDefault.
/// A timer bomb gets a timeExplosion it never reaches, and its owner sets isCheckExplosion.
/// </summary>
public class BombPlayer : Bomb
{
    private bool isExploded;

    protected virtual void OnEnable()
    {
        // Reused from the pool: start a new fuse. The cell comes from the position Active gave it.
        timeWait = 0;
        isExploded = false;
        isHaveNeighboor = false;
        isCheckExplosion = false;
        isPushBomb = false;
        isRocketBomb = false;
        isBombRocket = false;
        isBombPlayer = true;
        listCheckElemen = new System.Collections.Generic.List<int>();
        if (mapController != null)
        {
            indexCell = mapController.GetIndexCell(transform.position);
        }
    }

    private void Update()
    {
        if (isExploded || player == null)
        {
            return;
        }
        PushBomb();
        timeWait += Time.deltaTime;
        if (timeWait >= timeExplosion || isCheckExplosion)
        {
            Explosion();
        }
    }

    private void FixedUpdate()
    {
        if (!isExploded && player != null)
        {
            RocketBomb();
        }
    }

    protected override void Explosion()
    {
        isExploded = true;
        isPushBomb = false;
        isRocketBomb = false;
        base.Explosion();
        Despawn();
    }

    protected virtual void Despawn()
    {
        SoundManager.instance.PlayFxSound("DfExplode", false);
        gameObject.SetActive(false);
        MainManage.instance.poolManager.bombPlayerDefault.Store(this);
    }
}
