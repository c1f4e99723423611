/*
 * Logs a debug message, then reads which player left the PvP room and the reason, one byte each.
 */
using UnityEngine;
using UnifiedNetwork;

public class PVPLeaveInbound : Inbound {

    public int playerId;
    public int reason;

    public void Deserialize(ByteBuf buffer)
    {
        Helper.ShowDebugColor("Data Leave Room");
        playerId = buffer.GetByte();
        reason = buffer.GetByte();
    }
}
