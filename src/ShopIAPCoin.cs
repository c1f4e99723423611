/*
 * A coin pack shop entry. It reads id, name and description codes, the coin amount as a 4-byte
 * int, a package id string and the active flag, in that order.
 */
using UnifiedNetwork;
using UnityEngine;

public class ShopIAPCoin : BaseShop,Inbound
{
    public int description;

    public string packageid;
    public int coin;

    public void Deserialize(ByteBuf buffer)
    {
        _id = buffer.GetByte();
        name = buffer.GetShort();
        description = buffer.GetShort();
        coin = buffer.GetInt();
        // The string sits between coin and isActive. Later reads depend on this call consuming
        // exactly the string's bytes.
        packageid = buffer.GetString(true);
        isActive = buffer.GetBool();
    }

}
