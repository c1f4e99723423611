/*
 * Reads two integer bonuses and then a duration in hundredths. The order of the reads must match
 * the order in the buffer.
 */
using UnifiedNetwork;
using UnityEngine;

public class Hulk : Inbound
{
    public float duration;
    public int speedBonus;
    public int damageBonus;
    public void Deserialize(ByteBuf buffer)
    {
        speedBonus = buffer.GetShort();
        damageBonus = buffer.GetShort();
        duration = buffer.GetShort();
        duration = duration /100f;
    }
}
