/*
 * Reads a coin shop entry from a ByteBuf: header, coin amount, then diamond cost.
 */
using System.Net.Sockets;
using UnifiedNetwork;
using UnityEngine;

public class ShopCoin : BaseShop, Inbound
{
    public int coin;
    public int description;
    public int diamond;
    public void Deserialize(ByteBuf buffer)
    {
        _id = buffer.GetByte();
        name = buffer.GetShort();
        description = buffer.GetShort();
        isActive = buffer.GetBool();
        coin = buffer.GetInt();
        // diamond is read as a two-byte short here, not the four-byte int used in other shop
        // types.
        diamond = buffer.GetShort();

    }
}
