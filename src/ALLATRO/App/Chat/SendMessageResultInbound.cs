/*
 * Holds the server's reply to a sent chat message: a result byte, which ChatManager treats as
 * failure when nonzero, then a player id.
 */
using UnifiedNetwork;

namespace ALLATRO.App.Chat
{
    public class SendMessageResultInbound : Inbound
    {
        public byte Code { get; set; }

        public int PlayerId { get; set; }

        public void Deserialize(ByteBuf buffer)
        {
            Code = buffer.GetByte();
            PlayerId = buffer.GetInt();
        }
    }
}
