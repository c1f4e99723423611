/*
 * Reads a free-coin shop entry from a ByteBuf; it carries no isActive flag.
 */
using System.Net.Sockets;
using UnifiedNetwork;
using UnityEngine;

public class ShopFreeCoin : BaseShop, Inbound
{
    public int coin;
    public int time;
    public int requirement;
    public int description;
    public void Deserialize(ByteBuf buffer)
    {
        _id = buffer.GetByte();
        name = buffer.GetShort();
        description = buffer.GetShort();
        coin = buffer.GetInt();
        requirement = buffer.GetByte();
        // time is a single byte, so it holds at most 256 distinct values.
        time = buffer.GetByte();

    }
}
