/*
 * Fills one bomb-effect shop entry from a ByteBuf, reading base fields and prices in a fixed
 * order.
 */
using System.Net.Sockets;
using UnifiedNetwork;
using UnityEngine;

public class ShopBombEffect : BaseShop, Inbound
{
    public int coin;
    public int diamond;
    public int requirement ;

    public int description;
    public int sale;
    public int shortDescription;
	public void Deserialize(ByteBuf buffer)
    {
        // Each read advances the buffer, so this order must match the sender's layout or every
        // later field shifts.
        _id = buffer.GetByte();
        name = buffer.GetShort();
        description = buffer.GetShort();
        isActive = buffer.GetBool();
        coin = buffer.GetInt();
        diamond = buffer.GetInt();
        sale = buffer.GetInt();
        requirement = buffer.GetByte();
        shortDescription = buffer.GetShort();
    }
}
