/*
 * Reads damageUp, damageTime and immuneTime as shorts and regen as a byte.
 */
using UnifiedNetwork;
using UnityEngine;

public class Wolverine : Inbound
{
    public float damageTime;
    public float damageUp = 8f;
    public float immuneTime = 8f;
    public float regen = 1f;
    public void Deserialize(ByteBuf buffer)
    {
        damageUp = buffer.GetShort();
        damageTime = buffer.GetShort();
        immuneTime = buffer.GetShort();
        regen = buffer.GetByte();
        // Only immuneTime is converted from hundredths. For example, 800 becomes 8.
        immuneTime = immuneTime / 100;
    }
}
