/*
 * Reads speed and damage as shorts in hundredths. For example, 1000 becomes 10.
 */
using UnifiedNetwork;
using UnityEngine;

public class Hawkeyes : Inbound
{
    public float speed = 10;
    public float dmg = 8;
    public void Deserialize(ByteBuf buffer)
    {
        speed = buffer.GetShort();
        speed = speed / 100f;
        dmg = buffer.GetShort();
        dmg = dmg / 100f;

    }
}
