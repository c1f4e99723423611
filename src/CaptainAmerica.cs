/*
 * Hero skill settings read from a network buffer, with immuneTime sent in hundredths of a second.
 */
using UnifiedNetwork;
using UnityEngine;

public class CaptainAmerica : Inbound
{
    public float regen = 8f;
    public float immuneTime = 10f;
    public void Deserialize(ByteBuf buffer)
    {
        regen = buffer.GetByte();
        immuneTime = buffer.GetShort();
        immuneTime = immuneTime / 100f;
    }
}
