/*
 * Reads a page of mails: a return code byte, then on SUCCESS a count byte and that many Mail
 * records, which are sorted by Mail.CompareTo before callers see them.
 */
using System.Collections.Generic;
using ALLATRO.App.Common;
using UnifiedNetwork;

namespace ALLATRO.App.Mail
{
    public class GetMailsInbound : Inbound
    {
        public byte returnCode { get; private set; }
        public List<Mail> mails { get; private set; }

        public GetMailsInbound()
        {
            mails = new List<Mail>();
        }

        public void Deserialize(ByteBuf buffer)
        {
            returnCode = buffer.GetByte();
            if(returnCode == ReturnCode.SUCCESS)
            {
                byte size = buffer.GetByte();
                // The list is created once and reused across replies, and it is cleared only on
                // SUCCESS, so a failed reply leaves the previous mails in place; the one-byte
                // count caps a page at 255 mails.
                mails.Clear();
                for (int i = 0; i < size; ++i)
                {
                    Mail mail = new Mail();
                    mail.Deserialize(buffer);
                    mails.Add(mail);
                }
                mails.Sort();
            }
        }
    }
}
