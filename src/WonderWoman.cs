/*
 * Uses the same layout as SpiderMan: speed and duration in hundredths, then range as a byte.
 */
using UnifiedNetwork;
using UnityEngine;

public class WonderWoman : Inbound
{
    public float speed;
    public float duration;
    public int range;
    public void Deserialize(ByteBuf buffer)
    {
        speed = buffer.GetShort();
        speed = speed / 100;
        duration = buffer.GetShort();
        duration = duration / 100;
        range = buffer.GetByte();
    }
}
