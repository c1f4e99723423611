/*
 * Reads range as a byte, then damage, delay and duration as shorts. Only duration is scaled down
 * by 100.
 */
using UnifiedNetwork;
using UnityEngine;

public class HumanTorch : Inbound
{

    public int range;
    public int damage;
    public float delay;
    public float duration;

    public void Deserialize(ByteBuf buffer)
    {
        range = buffer.GetByte();
        damage = buffer.GetShort();
        delay = buffer.GetShort();
        duration = buffer.GetShort();
        // duration is a float, so this divides as a float: 350 becomes 3.5.
        duration = duration / 100;
    }
}
