using System;
using UnityEngine;
using UnifiedNetwork;


/// <summary>
///  bang row data free chest event
/// </summary>
public class InfoFreeChestInbound : Inbound
{
    public byte[] data;
    public int versionNew;
    public int versionOld;
    public void Deserialize(ByteBuf buffer)
    {
        // Matching versions mean the stored table is current, so nothing further is read.
        versionOld = (int)ProfileManager.userProfile.versionFreeChestData;
        versionNew = (int)buffer.GetByte();
        if (versionNew == versionOld)
        {
            return;
        }

        // Keeps the whole payload from offset 3 up to the write position as a raw copy, apart from
        // parsing it.
        data = new byte[buffer.writePos - 3];
		Buffer.BlockCopy (buffer.Data, 3, data, 0, buffer.writePos - 3);
        
        _Deserialize(buffer);
    }

    public void _Deserialize(ByteBuf buffer)
    {
        GameManager.instance.data.freeChestData = new DataFreeChestInbound(buffer);
    }
}
