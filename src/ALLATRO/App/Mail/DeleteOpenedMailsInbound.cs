/*
 * Reads the reply to deleting all opened mails: a return code byte and, on SUCCESS, a list of
 * strings read through GetStringList.
 */
using System.Collections.Generic;
using ALLATRO.App.Common;
using UnifiedNetwork;

namespace ALLATRO.App.Mail
{
    public class DeleteOpenedMailsInbound : Inbound
    {
        public byte returnCode { get; private set; }
        public List<string> openedMails { get; private set; }

        public void Deserialize(ByteBuf buffer)
        {
            returnCode = buffer.GetByte();
            if (returnCode == ReturnCode.SUCCESS)
            {
                openedMails = buffer.GetStringList();
            }
            else
            {
                // Any non-SUCCESS code gives an empty list rather than null, so callers can
                // iterate openedMails without a null check.
                openedMails = new List<string>();
            }
        }
    }
}
