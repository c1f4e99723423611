/*
 * Hands the buffer to DataPVPController's move handler; nothing is stored here.
 */
using UnityEngine;
using UnifiedNetwork;

public class PVPMoveInbound : Inbound {

    public void Deserialize(ByteBuf buffer)
    {
        DataPVPController.DeserializeMoveAndEnqueue(buffer);
    }
}
