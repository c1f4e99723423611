/*
 * Serializable record of a player's base stats, most held as int arrays whose lengths this class
 * does not fix; it has no logic.
 */
using System;

[Serializable]
public class InfoBasePlayer
{
    public int playerID;

    public int bombID;

    public int skillID;

    public int[] hp;

    public int[] damage;

    public int[] speedMin;

    public int[] speedMax;

    public int[] speedPerItem;

    public int[] rangeBombExplosionMin;

    public int[] rangeBombExplosionMax;

    public int[] quantityBombMin;

    public int[] quantityBombMax;

    public int[] timeReloadSkill;

    public int[] timeBombExplosion;
}
