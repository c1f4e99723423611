/*
 * Reads speedUp and duration as shorts before attackRange as a byte. It then turns duration from
 * hundredths into seconds.
 */
using UnifiedNetwork;
using UnityEngine;

public class IronMan : Inbound
{

    public float speedUp = 10;
    public int attackRange = 10;
    public float duration = 8;
    public void Deserialize(ByteBuf buffer)
    {
        speedUp = buffer.GetShort();
        duration = buffer.GetShort();
        attackRange = buffer.GetByte();
        duration = duration / 100;
    }
}
