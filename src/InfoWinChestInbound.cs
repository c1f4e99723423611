using System;
using System.Collections.Generic;
using UnityEngine;
using UnifiedNetwork;



/// <summary>
///  bang row data win chest
/// </summary>
public class InfoWinChestInbound : Inbound
{

    public byte[] data;
    public int versionNew;
    public int versionOld;
    public void Deserialize(ByteBuf buffer)
    {
        // Matching versions mean the stored table is current, so nothing further is read.
        versionOld = (int)ProfileManager.userProfile.versionWinChestData;
        versionNew = buffer.GetByte();
        if (versionNew == versionOld)
        {
            return;
        }

        // Copies the message from offset 2 (opcode) to the write position before parsing, so the raw bytes
        // can be kept.
        data = new byte[buffer.writePos - 2];
        Buffer.BlockCopy(buffer.Data, 2, data, 0, buffer.writePos - 2);

        _Deserialize(buffer);
    }

    public void _Deserialize(ByteBuf buffer)
    {
        // A one-byte count, so at most 255 rows; the whole shared list is replaced.
        var dim = (int)buffer.GetByte();
        GameManager.instance.data.winChestData = new List<DataWinChestInbound>(dim);

        for(int i = 0; i < dim; i++)
        {
            GameManager.instance.data.winChestData.Add(new DataWinChestInbound(buffer));
        }
    }
}
