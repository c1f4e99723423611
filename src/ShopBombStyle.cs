/*
 * Fills one bomb-style shop entry from a ByteBuf, using the same field sequence and widths as
 * ShopBombEffect.
 */
using System.Net.Sockets;
using UnifiedNetwork;
using UnityEngine;

public class ShopBombStyle : BaseShop, Inbound
{
    public int coin;
    public int diamond;
    public int requirement ;

    public int description;
    public int sale;
    public int shortDescription;
    public void Deserialize(ByteBuf buffer)
    {
        _id = buffer.GetByte();
        name = buffer.GetShort();
        description = buffer.GetShort();
        isActive = buffer.GetBool();
        coin = buffer.GetInt();
        diamond = buffer.GetInt();
        sale = buffer.GetInt();
        // requirement is read as one byte, unlike the four-byte price fields around it.
        requirement = buffer.GetByte();
        shortDescription = buffer.GetShort();
        

    }
}
