/*
 * Holds one mail decoded from the network, along with the client-side state changes applied to it.
 * Deserialize reads the fields in a fixed wire order, including a byte-counted list of Reward
 * records. Open and ClaimMailReward move mailState forward locally. CompareTo orders mails so that
 * unopened ones come first and, within each group, newer ones come first.
 */
using System;
using System.Collections.Generic;
using ALLATRO.App.Common;
using UnifiedNetwork;

namespace ALLATRO.App.Mail
{
    public class Mail : Inbound, IComparable
    {
        public string mailId { get; private set; }
        public MailType mailType { get; private set; }
        public MailDisplayType displayType { get; private set; }
        public MailState mailState { get; set; }
        public DateTime sentTime { get; private set; }
        public DateTime expireTime { get; private set; }
        public string subject { get; private set; }
        public string content { get; private set; }
        
        public List<Reward> rewards { get; private set; }

        public string senderName { get; private set; }
        public long senderPlayerId { get; private set; }
        public MailSenderType senderType { get; private set; }

        /// <summary>
        /// Field order must match the sender exactly: id, type, display type, state, sent and
        /// expire times as millisecond longs, reward count and rewards, subject, content, sender
        /// name, sender id, sender type.
        /// </summary>
        public void Deserialize(ByteBuf buffer)
        {
            mailId = buffer.GetString(true);
            mailType = (MailType) buffer.GetByte();
            displayType = (MailDisplayType) buffer.GetByte();
            mailState = (MailState) buffer.GetByte();
            sentTime = TimeUtils.ToDateTimeFromMilisecond(buffer.GetLong());
            expireTime = TimeUtils.ToDateTimeFromMilisecond(buffer.GetLong());

            // A single byte counts the rewards, so there are at most 255; a count of 0 leaves
            // rewards as an empty list rather than null.
            byte rewardsSize = buffer.GetByte();
            rewards = new List<Reward>(rewardsSize);
            for (int i = 0; i < rewardsSize; ++i)
            {
                Reward reward = new Reward();
                reward.Deserialize(buffer);
                rewards.Add(reward);
            }
            subject = buffer.GetString(false);
            content = buffer.GetString(false);
            senderName = buffer.GetString(true);
            senderPlayerId = buffer.GetLong();
            senderType = (MailSenderType) buffer.GetByte();
        }

        public bool IsHasReward()
        {
            if (rewards != null && rewards.Count > 0)
            {
                return true;
            }

            return false;
        }

        public bool IsOpened()
        {
            // Any state other than NOT_OPEN counts as opened, so a mail whose reward was received
            // is also treated as opened.
            if (mailState != MailState.NOT_OPEN)
            {
                return true;
            }

            return false;
        }

        public void Open()
        {
            if (mailState == MailState.NOT_OPEN)
            {
                mailState = MailState.OPENED;
            }
        }

        public void ClaimMailReward()
        {
            // Only a mail that has at least one reward and is not already REWARD_RECEIVED changes
            // state; the change is local and sends nothing.
            if (mailState != MailState.REWARD_RECEIVED && IsHasReward())
            {
                mailState = MailState.REWARD_RECEIVED;
            }
        }

        public int CompareTo(object obj)
        {
            if (!(obj is Mail otherMail))
            {
                return 1;
            }

            // Example: unopened A sent at 10:00 and unopened B sent at 11:00 give A.CompareTo(B) =
            // 1, so after List.Sort B precedes A; any opened mail sorts after any unopened one.
            if (IsOpened())
            {
                if (otherMail.IsOpened())
                {
                    return CompareBySentTime(otherMail);
                }
                else
                {
                    return 1;
                }
            }
            
            if (otherMail.IsOpened())
            {
                return -1;
            }
            
            return CompareBySentTime(otherMail);
        }

        private int CompareBySentTime(Mail otherMail)
        {
            if (otherMail.sentTime > sentTime)
            {
                return 1;
            }
            else if (sentTime == otherMail.sentTime)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
    }
}
