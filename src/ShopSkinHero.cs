/*
 * A hero skin shop entry. It reads prices and the requirement like ShopItem, then the target hero
 * id and two bonuses as single bytes.
 */
using UnifiedNetwork;
using UnityEngine;

public class ShopSkinHero : BaseShop,Inbound
{
    public int coin;
    public int diamond;
    public int requirement;

    public float hpBonus;
    public float damageBonus;
    public int hero;
    public int sale;
    public int description;
    public int shortDescription;
    public void Deserialize(ByteBuf buffer)
    {
        _id = buffer.GetByte(); 
        name = buffer.GetShort();
        description = buffer.GetShort();
        isActive = buffer.GetBool();
        coin = buffer.GetInt();
        diamond = buffer.GetInt();
        // Read as a 4-byte int, matching ShopItem rather than the hero card layout.
        sale = buffer.GetInt();
        requirement = buffer.GetByte();
        shortDescription = buffer.GetShort();
        hero = buffer.GetByte();
        hpBonus = buffer.GetByte();
        // Both bonuses are stored unscaled, so a byte of 20 becomes 20.0.
        damageBonus = buffer.GetByte();
        
    }

}
