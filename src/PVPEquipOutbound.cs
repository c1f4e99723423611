/*
 * Writes the mode byte first, then the base PVPEquipped equipment data.
 */
using System.Collections.Generic;
using UnifiedNetwork;

public class PVPEquipOutbound : PVPEquipped {
    
    public int mode;

    public override void Serialize(ByteBuf buffer)
    {
        buffer.PutByte((byte)mode);
        base.Serialize(buffer);
    }
}
