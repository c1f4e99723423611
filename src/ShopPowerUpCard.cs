/*
 * A power-up card shop entry. It reads sale, card and gold requirements as shorts, then upgrade,
 * type and attribute as single bytes, then a short description code.
 */
using UnifiedNetwork;
using UnityEngine;

public class ShopPowerUpCard : BaseShop, Inbound
{
    public int description;
    public int sale;
    public int requireCard;
    public int requireGold;
    public int upgrade;
    public int type;
    public int attribute;
    public int shortDescription;
    public void Deserialize(ByteBuf buffer)
    {
        _id = buffer.GetByte();
        name = buffer.GetShort();
        description = buffer.GetShort();
        isActive = buffer.GetBool();
        sale = buffer.GetShort();
        requireCard = buffer.GetShort();
        requireGold = buffer.GetShort();
        upgrade = buffer.GetByte();
        type = buffer.GetByte();
        attribute = buffer.GetByte();
        // The last read. Each read moves through the buffer in order, so this field can only be
        // read after the three byte fields.
        shortDescription = buffer.GetShort();
    }

}
