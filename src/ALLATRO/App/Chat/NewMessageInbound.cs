/*
 * Holds one incoming chat message, read in fixed order: type byte, sender name, sender id as a
 * long, then the content string.
 */
using UnifiedNetwork;

namespace ALLATRO.App.Chat
{
    public class NewMessageInbound : Inbound
    {
        public byte Type { get; set; }
        public string SenderName { get; set; }
        public long SenderPlayerId { get; set; }
        public string Content { get; set; }

        public void Deserialize(ByteBuf buffer)
        {
            Type = buffer.GetByte();
            SenderName = buffer.GetString(true);
            SenderPlayerId = buffer.GetLong();
            Content = buffer.GetString(true);
        }
    }
}
