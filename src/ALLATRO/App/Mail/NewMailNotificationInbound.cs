/*
 * Reads nothing from the buffer; only its arrival reaches MailHandler's onNewMailNotification
 * callback.
 */
using ALLATRO.App.Common;
using UnifiedNetwork;

namespace ALLATRO.App.Mail
{
    public class NewMailNotificationInbound : Inbound
    {
        public void Deserialize(ByteBuf buffer)
        {
            // nothing to read
        }
    }
}
