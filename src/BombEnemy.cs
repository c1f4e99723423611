using UnityEngine;

/// <summary>
/// A bomb placed by a monster or thrown by a mini boss. Same fuse as BombPlayer; after the blast
/// it goes back to the pool of its type (normal, ice, land, water; the others use normal).
/// </summary>
public class BombEnemy : BombPlayer
{
    protected override void OnEnable()
    {
        base.OnEnable();
        isBombPlayer = false;
    }

    protected override void Despawn()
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
