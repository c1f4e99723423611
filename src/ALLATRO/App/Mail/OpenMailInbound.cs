/*
 * Reads the reply to an open-mail request, which carries only a single return code byte.
 */
using ALLATRO.App.Common;
using UnifiedNetwork;

namespace ALLATRO.App.Mail
{
    public class OpenMailInbound : Inbound
    {
        public byte returnCode { get; private set; }

        public void Deserialize(ByteBuf buffer)
        {
            returnCode = buffer.GetByte();
        }
    }
}
