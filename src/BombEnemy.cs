using UnityEngine;

/// <summary>
/// A bomb placed by a monster or thrown by a mini boss. Same fuse as BombPlayer; after the blast
/// it goes back to the pool of its type (normal, ice, land, water; the others use normal).
/// </summary>
public class BombEnemy : Bomb
{
    private bool isExploded;

    private void OnEnable()
    {
        timeWait = 0;
        isExploded = false;
        isHaveNeighboor = false;
        isCheckExplosion = false;
        isPushBomb = false;
        isRocketBomb = false;
        isBombRocket = false;
        isBombPlayer = false;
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

    private void Despawn()
    {
        gameObject.SetActive(false);
        PoolController pool = MainManage.instance.poolManager;
        switch (typeBomb)
        {
            case TypeBomb.BOMB_ENEMY_ICE:
                pool.bombEnemyIce.Store(this);
                break;
            case TypeBomb.BOMB_ENEMY_LAND:
                pool.bombEnemyLand.Store(this);
                break;
            case TypeBomb.BOMB_ENEMY_WATER:
                pool.bombEnemyWater.Store(this);
                break;
            default:
                pool.bombEnemyNormal.Store(this);
                break;
        }
    }
}
