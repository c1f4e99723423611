/*
 * Reads the reply to a delete-mail request, which carries only a single return code byte.
 */
using ALLATRO.App.Common;
using UnifiedNetwork;

namespace ALLATRO.App.Mail
{
    public class DeleteMailInbound : Inbound
    {
        public byte returnCode { get; private set; }

        public void Deserialize(ByteBuf buffer)
        {
            returnCode = buffer.GetByte();
        }
    }
}
