using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// Request sent to choose the player's equipment for a PVP match; every field goes out as one byte,
/// in declaration order.
/// </summary>
public class PVPEquipOutbound : Outbound {
    
    public int mode;
    public int hero;
    public List<int> items;
    public List<int> powerUps;
    public int bomb;
    public int effect;
    public int skin;

    public void Serialize(ByteBuf buffer)
    {
        // Each value is cast to byte, so values above 255 wrap; list lengths above 255 also wrap
        // and desync the reader.
        buffer.PutByte((byte)mode);
        buffer.PutByte((byte)hero);
        buffer.PutByte((byte)items.Count);
        for (int i = 0; i < items.Count; i++)
        {
            buffer.PutByte((byte)items[i]);
        }
        buffer.PutByte((byte)powerUps.Count);
        for (int i = 0; i < powerUps.Count; i++)
        {
            buffer.PutByte((byte)powerUps[i]);
        }
        
        buffer.PutByte((byte)bomb);
        buffer.PutByte((byte)effect);
        buffer.PutByte((byte)skin);
    }
}
