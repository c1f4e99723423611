/*
 * Sits between the UI and MailHandler: it checks each request locally, forwards it to the handler,
 * and passes each server reply to a UI callback after updating the cached mail list. Local
 * rejections answer at once through the same UI callbacks and never reach the server: 3 for bad
 * arguments, 4 when the mail is not in the cache, 1 when the mail is already opened or rewarded.
 * The cache is the list inside the last get-mails reply, so GetMails must have been answered
 * before mails or the mail actions are used. Only one requestedMail is kept, so each open, claim
 * or delete reply updates whichever mail was requested last.
 */
using System;
using System.Collections.Generic;
using UnifiedNetwork;

namespace ALLATRO.App.Mail
{
    using Common;

    public class MailManager
    {
        /// <summary>
        /// Created and owned here; its reply callbacks all point to the private On* methods below.
        /// </summary>
        private MailHandler mailHandler;

        /// <summary>
        /// UI callbacks set through the Register* methods; each one is called without a null check,
        /// so the matching listener must be registered before a request is made or a reply arrives.
        /// </summary>
        private Action<byte, List<Mail>> onGetMails;
        private Action onNewMailNotification;
        private Action<byte, Mail> onCreateMail;
        private Action<byte> onCreateFeedbackMail;
        private Action<byte> onOpenMail;
        private Action<byte, List<Reward>> onClaimMailReward;
        private Action<byte> onDeleteMail;
        private Action<byte> onDeleteOpenedMails;

        /// <summary>
        /// Last get-mails reply, whatever its return code; its mails list is the cache that every
        /// other method reads and edits.
        /// </summary>
        private GetMailsInbound getMailsInbound;
        /// <summary>
        /// Mail named in the latest open, claim or delete request, which that request's reply then
        /// updates in the cache.
        /// </summary>
        private Mail requestedMail;

        /// <summary>
        /// Routing every handler reply through this manager lets the cache be updated before the UI
        /// sees the result.
        /// </summary>
        public MailManager(Connector connector)
        {
            mailHandler = new MailHandler(connector);
            mailHandler.onGetMails = OnGetMails;
            mailHandler.onNewMailNotification = OnNewMailNotification;
            mailHandler.onCreateMail = OnCreateMail;
            mailHandler.onCreateFeedbackMail = OnCreateFeedbackMail;
            mailHandler.onOpenMail = OnOpenMail;
            mailHandler.onClaimMailReward = OnClaimMailReward;
            mailHandler.onDeleteMail = OnDeleteMail;
            mailHandler.onDeleteOpenedMails = OnDeleteOpenedMails;
        }

        /// <summary>
        /// Reads straight from the last get-mails reply, so it throws NullReferenceException until
        /// one has arrived.
        /// </summary>
        public List<Mail> mails
        {
            get { return this.getMailsInbound.mails; }
        }

        //#### Register subOpCode callbacks section ####
        public void RegisterGetMailListener(//Register subOpCode for getmails (subOpCode = 1)
            Action<byte, List<Mail>> onGetMails,
            Action onNewMailNotification)
        {
            this.onGetMails = onGetMails;
            this.onNewMailNotification = onNewMailNotification;
        }

        public void RegisterCreateMailListener(//Register subOpCode for creating new mail (sub = 10, mail = 11)
            Action<byte, Mail> onCreateMail,
            Action<byte> onCreateFeedbackMail)
        {
            this.onCreateMail = onCreateMail;
            this.onCreateFeedbackMail = onCreateFeedbackMail;
        }

        public void RegisterOpenMailListener(//Register subOpCode for open/read mails (subOpCode = 20)
            Action<byte> onOpenMail,
            Action<byte, List<Reward>> onClaimMailReward)
        {
            this.onOpenMail = onOpenMail;
            this.onClaimMailReward = onClaimMailReward;
        }

        public void RegisterDeleteMailListener(//Register subOpCode for delete mails (subOpCode = 30)
            Action<byte> onDeleteMail,
            Action<byte> onDeleteOpenedMails
            )
        {
            this.onDeleteMail = onDeleteMail;
            this.onDeleteOpenedMails = onDeleteOpenedMails;
        }
        //#### end Register subOpCode callbacks section ####

        public void GetMails(short offset = 0, short limit = MailConstants.MAX_NUMBER_MAILS)
        {
            // A negative offset or limit is answered locally, for example GetMails(-1) returns
            // code 3 and the current cache without contacting the server.
            if (offset >= 0 && limit >= 0)
            {
                mailHandler.GetMails(offset, limit);
            }
            else
            {
                onGetMails(3, mails);
            }
        }

        public void CreateMail(string subject, string content, string senderName, long senderPlayerId, long receiverPlayerId)
        {
            // Every text must be set and both ids must be positive and different; sender 5 to
            // receiver 5 is rejected with code 3.
            if (!string.IsNullOrEmpty(subject)
                && !string.IsNullOrEmpty(content)
                && !string.IsNullOrEmpty(senderName)
                && senderPlayerId > 0
                && receiverPlayerId > 0
                && senderPlayerId != receiverPlayerId)
            {
                // Lengths must be strictly below MAX_CONTENT_LENGTH, so a 2048-character body is
                // refused while 2047 characters pass.
                if (subject.Length < MailConstants.MAX_CONTENT_LENGTH && content.Length < MailConstants.MAX_CONTENT_LENGTH)
                {
                    mailHandler.CreateMail(subject, content, senderName, senderPlayerId, receiverPlayerId);
                }
                else
                {
                    onCreateMail(3, null);
                }
            }
            else
            {
                onCreateMail(3, null);
            }
        }

        public void CreateFeedbackMail(string subject, string content)
        {
            // Feedback needs only a subject and content, with the same length limit as CreateMail.
            if (!string.IsNullOrEmpty(subject) && !string.IsNullOrEmpty(content))
            {
                if (subject.Length < MailConstants.MAX_CONTENT_LENGTH && content.Length < MailConstants.MAX_CONTENT_LENGTH)
                {
                    mailHandler.CreateFeedbackMail(subject, content);
                }
                else
                {
                    onCreateFeedbackMail(3);
                }
            }
            else
            {
                onCreateFeedbackMail(3);
            }
        }

        public void OpenMail(Mail mail)
        {
            if (IsValidMail(mail))
            {
                // Only NEW mail goes to the server; mail that is already opened gets code 1
                // locally.
                if (mail.mailState == MailState.NEW)
                {
                    // Kept so that OnOpenMail knows which cached entry to mark as opened.
                    requestedMail = mail;
                    mailHandler.OpenMail(mail.mailId);
                }
                else
                {
                    onOpenMail(1);
                }
            }
            else
            {
                onOpenMail(4);
            }
        }

        public void ClaimMailReward(Mail mail)
        {
            if (IsValidMail(mail))
            {
                // A claim is sent only when the mail has a reward that has not yet been received;
                // otherwise the UI gets code 1 and an empty reward list rather than null.
                if (mail.mailState != MailState.REWARD_RECEIVED && mail.IsHasReward())
                {
                    requestedMail = mail;
                    mailHandler.ClaimMailReward(mail.mailId);
                }
                else
                {
                    onClaimMailReward(1, new List<Reward>());
                }
            }
            else
            {
                onClaimMailReward(4, new List<Reward>());
            }
        }

        public void DeleteMail(Mail mail)
        {
            if (IsValidMail(mail))
            {
                // Delete has no state check, so any cached mail may be deleted.
                requestedMail = mail;
                mailHandler.DeleteMail(mail.mailId);
            }
            else
            {
                onDeleteMail(4);
            }
        }

        public void DeleteOpenedMails()
        {
            // No local check is made; the reply lists the removed ids, and OnDeleteOpenedMails
            // drops them from the cache.
            mailHandler.DeleteOpenedMails();
        }

        //########## subOpCode callbacks processing section ##########
        private void OnGetMails(GetMailsInbound inbound)
        {
            // Stored whatever its return code, so the cache becomes this reply's list.
            getMailsInbound = inbound;
            onGetMails(inbound.returnCode, inbound.mails);
        }

        private void OnNewMailNotification(NewMailNotificationInbound inbound)
        {
            // The reply's content is not used here; the UI decides whether to fetch again.
            onNewMailNotification();
        }

        private void OnCreateMail(CreateMailInbound inbound)
        {
            // The new mail is added only if a cache exists, then the list is sorted with Mail's
            // own comparison.
            if (inbound.returnCode == 0 && inbound.newMail != null && getMailsInbound != null)
            {
                mails.Add(inbound.newMail);
                mails.Sort();
            }
            // The UI callback runs on every reply, after any cache update, so it sees mails
            // already changed.
            onCreateMail(inbound.returnCode, inbound.newMail);
        }

        private void OnCreateFeedbackMail(CreateFeedbackMailInbound inbound)
        {
            onCreateFeedbackMail(inbound.returnCode);
        }

        private void OnOpenMail(OpenMailInbound inbound)
        {
            // On success the remembered mail is marked opened locally, and the list is sorted
            // again after the state change.
            if (inbound.returnCode == 0 && requestedMail != null)
            {
                requestedMail.Open();
                mails.Sort();
            }
            onOpenMail(inbound.returnCode);
        }

        private void OnClaimMailReward(ReceiveMailRewardInbound inbound)
        {
            if (inbound.returnCode == 0 && requestedMail != null)
            {
                // The reward is marked as claimed on the cached object, and the server's reward
                // list goes to the UI even when the code is nonzero.
                requestedMail.ClaimMailReward();
                mails.Sort();
            }
            onClaimMailReward(inbound.returnCode, inbound.rewards);
        }

        private void OnDeleteMail(DeleteMailInbound inbound)
        {
            if (inbound.returnCode == 0 && requestedMail != null)
            {
                // List.Remove uses Mail's equality, so the removal is by reference unless Mail
                // overrides Equals.
                mails.Remove(requestedMail);
            }
            onDeleteMail(inbound.returnCode);
        }

        private void OnDeleteOpenedMails(DeleteOpenedMailsInbound inbound)
        {
            if (inbound.returnCode == 0)
            {
                // Ids from the reply that are not found in the cache are skipped.
                foreach (string mailId in inbound.openedMails)
                {
                    Mail mail = GetMail(mailId);
                    if (mail != null)
                        mails.Remove(mail);
                }
            }
            onDeleteOpenedMails(inbound.returnCode);
        }
        //########## end subOpCode callbacks processing section ##########

        private bool IsValidMail(Mail mail)
        {
            // Contains uses Mail's equality, so a Mail built elsewhere fails unless Mail overrides
            // Equals.
            if (mail != null)
            {
                if (mails.Contains(mail))
                {
                    return true;
                }
            }
            return false;
        }

        private Mail GetMail(string mailId)
        {
            // Linear scan that returns the first mail with a matching id, or null.
            for (int i = 0; i < mails.Count; i++)
            {
                if (mails[i].mailId == mailId)
                {
                    return mails[i];
                }
            }
            return null;
        }

        public bool IsHasNewMail()
        {
            // Returns true at the first NEW mail and false on an empty list.
            for (int i = 0; i < mails.Count; i++)
            {
                if (mails[i].mailState == MailState.NEW)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
