/*
 * Hands the buffer to DataPVPController's death handler; nothing is stored here.
 */
using UnityEngine;
using UnifiedNetwork;

public class PVPPlayerDeadInbound : Inbound {
    public void Deserialize(ByteBuf buffer)
    {
        DataPVPController.DeserializeDeadAndEnqueue(buffer);
    }
}
