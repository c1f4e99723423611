/*
 * A general shop item. It reads prices as coin and diamond ints, a sale value, a requirement, a
 * short description code and three single-byte fields for quantity, value and scope.
 */
using UnifiedNetwork;
using UnityEngine;

public class ShopItem : BaseShop, Inbound
{
    public int coin;
    public int diamond;
    public int requirement;
    public int description;
    public int sale;
    public int quantity;
    public int value;
    public int scope;
    public int shortDescription;

    public void Deserialize(ByteBuf buffer)
    {
        _id = buffer.GetByte();
        name = buffer.GetShort();
        description = buffer.GetShort();
        isActive = buffer.GetBool();
        coin = buffer.GetInt();
        diamond = buffer.GetInt();
        // Here sale is read as a 4-byte int, while hero and power-up cards read it as a short.
        // Each shop type has its own layout.
        sale = buffer.GetInt();
        requirement = buffer.GetByte();
        shortDescription = buffer.GetShort();
        // Each of the last three fields is one byte, so each holds a value from 0 to 255.
        quantity = buffer.GetByte();
        value = buffer.GetByte();
        scope = buffer.GetByte();
        
    }

}
