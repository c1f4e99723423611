/*
 * Holds two small PvP room messages: RoomPVPInbound reads one return code byte, and RoomPVPStart
 * reads the room type and group bytes.
 */
using UnifiedNetwork;

public class RoomPVPInbound : Inbound {

    public int returnCode;

    public void Deserialize(ByteBuf buffer)
    {
        returnCode = buffer.GetByte();
    }
}

public class RoomPVPStart : Inbound
{
    public int roomType;
    public int roomGroup;
    public void Deserialize(ByteBuf buffer)
    {
        roomType = buffer.GetByte();
        roomGroup = buffer.GetByte();
    }
}
