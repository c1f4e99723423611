/*
 * Reads a chest shop entry from a ByteBuf. It starts with the shared header and prices, then reads
 * ten two-byte min/max ranges for hero cards, three power-up card kinds and coins.
 */
using System.Net.Sockets;
using UnifiedNetwork;
using UnityEngine;

public class ShopChest : BaseShop, Inbound
{
    public int coin;
    public int diamond;
    public int requirement ;

    public int description;
    public int sale;
    public int min_hero_card;
    public int max_hero_card;
    public int min_powerupcard1;
    public int max_powerupcard1;
    public int min_powerupcard2;
    public int max_powerupcard2;
    public int min_powerupcard3;
    public int max_powerupcard3;
    public int min_coin;
    public int max_coin;

    public void Deserialize(ByteBuf buffer)
    {
        _id = buffer.GetByte();
        name = buffer.GetShort();
        description = buffer.GetShort();
        isActive = buffer.GetBool();
        coin = buffer.GetInt();
        diamond = buffer.GetInt();
        sale = buffer.GetInt();
        // requirement is a single byte, so the next read (min_hero_card) starts right after it.
        requirement = buffer.GetByte();

        // Every range bound below is a two-byte short, so min_coin and max_coin cannot exceed the
        // short range even though the fields are int.
        min_hero_card = buffer.GetShort();
        max_hero_card = buffer.GetShort();
        min_powerupcard1 = buffer.GetShort();
        max_powerupcard1 = buffer.GetShort();
        min_powerupcard2 = buffer.GetShort();
        max_powerupcard2 = buffer.GetShort();
        min_powerupcard3 = buffer.GetShort();
        max_powerupcard3 = buffer.GetShort();
        min_coin = buffer.GetShort();
        max_coin = buffer.GetShort();

    }
}
