/*
 * Reads the reply to a create-mail request: a return code byte, then, only on SUCCESS, one Mail
 * decoded from the rest of the buffer; on any other code newMail is set to null.
 */
using ALLATRO.App.Common;
using UnifiedNetwork;

namespace ALLATRO.App.Mail
{
    public class CreateMailInbound : Inbound
    {
        public byte returnCode { get; private set; }
        public Mail newMail { get; private set; }

        public void Deserialize(ByteBuf buffer)
        {
            returnCode = buffer.GetByte();
            if (returnCode == ReturnCode.SUCCESS)
            {
                newMail = new Mail();
                newMail.Deserialize(buffer);
            }
            else
            {
                newMail = null;
            }
        }
    }
}
