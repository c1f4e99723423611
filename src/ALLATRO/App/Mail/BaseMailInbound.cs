/*
 * BaseMailInbound reads the leading sub-operation byte and hands it, together with the rest of the
 * buffer, to the MailHandler given at construction, which decodes the remainder.
 * CreateFeedbackMailInbound reads only a return code.
 */
using ALLATRO.App.Common;
using UnifiedNetwork;

namespace ALLATRO.App.Mail
{
    public class BaseMailInbound : Inbound
    {
        private MailHandler mailHandler;

        public byte subOpCode { get; private set; }

        public BaseMailInbound(MailHandler mailHandler)
        {
            this.mailHandler = mailHandler;
        }

        public void Deserialize(ByteBuf buffer)
        {
            this.subOpCode = buffer.GetByte();
            mailHandler.OnMailActionsDeserialize(this.subOpCode, buffer);
        }
    }

    public class CreateFeedbackMailInbound : Inbound
    {
        public byte returnCode { get; private set; }

        public void Deserialize(ByteBuf buffer)
        {
            this.returnCode = buffer.GetByte();
        }
    }
}
