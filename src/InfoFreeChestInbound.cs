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
        versionNew = buffer.GetByte();
        if (versionNew == versionOld)
        {
            return;
        }

        // Keeps the whole message from offset 2 (opcode) to the write position as a raw copy, apart from
        // parsing it.
        data = new byte[buffer.writePos - 2];
		Buffer.BlockCopy (buffer.Data, 2, data, 0, buffer.writePos - 2);
        
        _Deserialize(buffer);
    }

    public void _Deserialize(ByteBuf buffer)
    {
        GameManager.instance.data.freeChestData = new DataFreeChestInbound(buffer);
    }
}
