/*
 * Reads speedUp as a plain short, then duration in hundredths, so 250 becomes 2.5.
 */
using UnifiedNetwork;
using UnityEngine;

public class Default : Inbound
{
    public float duration;
    public float speedUp;
    public void Deserialize(ByteBuf buffer)
    {
        speedUp = buffer.GetShort();
        duration = buffer.GetShort() / 100f;
    }
}
