/*
 * Reads gate and stun skill settings. Time values arrive in hundredths, and gateDmg is a single
 * byte also divided by 100.
 */
using UnifiedNetwork;
using UnityEngine;

public class Loki : Inbound
{
    public float stunTime;
    public int gateRange = 10;
    public float gateTime = 10f;
    public float gateDmg = 8f;
    public void Deserialize(ByteBuf buffer)
    {
        gateRange = buffer.GetByte();
        gateTime = buffer.GetShort();
        gateTime = gateTime / 100f;
        stunTime = buffer.GetShort();
        stunTime = stunTime / 100f;
        gateDmg = buffer.GetByte();
        // For example, a byte of 50 gives 0.5.
        gateDmg = gateDmg / 100f;
    }
}
