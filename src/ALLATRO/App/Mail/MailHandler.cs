/*
 * Sends mail requests on the MAIL opcode and routes their replies to per-action callbacks. Each
 * outgoing message is an object array whose first element is the sub-opcode, followed by that
 * action's arguments. Incoming data is handled in two steps: OnMailActionsDeserialize fills the
 * stored inbound object for a sub-opcode, and OnMailActions, registered as the MAIL receiver,
 * hands that same object to the matching callback field.
 */
using System;
using System.Collections.Generic;
using UnifiedNetwork;
using ActionAPI = ALLATRO.App.Mail.MailSubOpCode;

namespace ALLATRO.App.Mail
{
    public class MailHandler : AbstractHandler
    {
        public Action<GetMailsInbound> onGetMails;
        public Action<NewMailNotificationInbound> onNewMailNotification;
        public Action<CreateMailInbound> onCreateMail;
        public Action<CreateFeedbackMailInbound> onCreateFeedbackMail;
        public Action<OpenMailInbound> onOpenMail;
        public Action<ReceiveMailRewardInbound> onClaimMailReward;
        public Action<DeleteMailInbound> onDeleteMail;
        public Action<DeleteOpenedMailsInbound> onDeleteOpenedMails;
        
        /// <summary>
        /// Holds one reusable inbound per sub-opcode; every reply of a given kind overwrites the
        /// same object, so a callback that keeps data after its call should copy it.
        /// </summary>
        private Dictionary<byte, Inbound> inbounds;
        
        public MailHandler(Connector connector) : base(connector)
        {
            // Dictionary.Add throws ArgumentException on a duplicate key, so every sub-opcode
            // constant registered here must be distinct.
            this.inbounds = new Dictionary<byte, Inbound>();
            inbounds.Add(ActionAPI.GET_MAILS, new GetMailsInbound());
            inbounds.Add(ActionAPI.NEW_MAIL_NOTIFICATION, new NewMailNotificationInbound());
            inbounds.Add(ActionAPI.CREATE_MAIL, new CreateMailInbound());
            inbounds.Add(ActionAPI.CREATE_FEEDBACK_MAIL, new CreateFeedbackMailInbound());
            inbounds.Add(ActionAPI.OPEN_MAIL, new OpenMailInbound());
            inbounds.Add(ActionAPI.CLAIM_MAIL_REWARD, new ReceiveMailRewardInbound());
            inbounds.Add(ActionAPI.DELETE_MAIL, new DeleteMailInbound());
            inbounds.Add(ActionAPI.DELETE_OPENED_MAILS, new DeleteOpenedMailsInbound());
            // Runs after the dictionary is filled, because the receiver registered here looks
            // sub-opcodes up in it.
            RegisterAllReceiver();
        }

        public void RegisterAllReceiver()
        {
            RegisterReceiver(OPCODE.MAIL, new BaseMailInbound(this), OnMailActions);
        }

        public void GetMails(short offset, short limit)
        {
            // offset and limit are sent as shorts after the GET_MAILS sub-opcode; the reply
            // arrives through onGetMails.
            connector.Send(OPCODE.MAIL, new object[] {ActionAPI.GET_MAILS, offset, limit});
        }

        public void CreateMail(string subject, string content, string senderName, long senderPlayerId, long receiverPlayerId)
        {
            connector.Send(OPCODE.MAIL, new object[] {ActionAPI.CREATE_MAIL, subject, content, senderName, senderPlayerId, receiverPlayerId});
        }

        public void CreateFeedbackMail(string subject, string content)
        {
            connector.Send(OPCODE.MAIL, new object[] {ActionAPI.CREATE_FEEDBACK_MAIL, subject, content});
        }

        public void OpenMail(string mailId)
        {
            connector.Send(OPCODE.MAIL, new object[] {ActionAPI.OPEN_MAIL, mailId});
        }

        public void ClaimMailReward(string mailId)
        {
            connector.Send(OPCODE.MAIL, new object[] {ActionAPI.CLAIM_MAIL_REWARD, mailId});
        }

        public void DeleteMail(string mailId)
        {
            connector.Send(OPCODE.MAIL, new object[] {ActionAPI.DELETE_MAIL, mailId});
        }

        public void DeleteOpenedMails()
        {
            connector.Send(OPCODE.MAIL, new object[] {ActionAPI.DELETE_OPENED_MAILS});
        }

        private void OnMailActions(Inbound inbound)
        {
            BaseMailInbound mailInbound = (BaseMailInbound) inbound;
            // A sub-opcode with no entry in the dictionary is dropped without any callback.
            if (inbounds.TryGetValue(mailInbound.subOpCode, out Inbound handleInbound))
            {
                // Each case invokes its callback field directly, so that field must be assigned
                // before such a reply arrives; an unassigned field throws NullReferenceException.
                switch (mailInbound.subOpCode)
                {
                    case ActionAPI.GET_MAILS:
                        onGetMails((GetMailsInbound) handleInbound);
                        break;
                    case ActionAPI.NEW_MAIL_NOTIFICATION:
                        onNewMailNotification((NewMailNotificationInbound) handleInbound);
                        break;
                    case ActionAPI.CREATE_MAIL:
                        onCreateMail((CreateMailInbound) handleInbound);
                        break;
                    case ActionAPI.CREATE_FEEDBACK_MAIL:
                        onCreateFeedbackMail((CreateFeedbackMailInbound) handleInbound);
                        break;
                    case ActionAPI.OPEN_MAIL:
                        onOpenMail((OpenMailInbound) handleInbound);
                        break;
                    case ActionAPI.CLAIM_MAIL_REWARD:
                        onClaimMailReward((ReceiveMailRewardInbound) handleInbound);
                        break;
                    case ActionAPI.DELETE_MAIL:
                        onDeleteMail((DeleteMailInbound) handleInbound);
                        break;
                    case ActionAPI.DELETE_OPENED_MAILS:
                        onDeleteOpenedMails((DeleteOpenedMailsInbound) handleInbound);
                        break;
                }
            }
        }

        /// <summary>
        /// Unknown sub-opcodes leave the buffer unread here; known ones are decoded into the stored
        /// instance that OnMailActions later passes on.
        /// </summary>
        public void OnMailActionsDeserialize(byte subOpCode, ByteBuf buffer)
        {
            if (inbounds.TryGetValue(subOpCode, out Inbound handleInbound))
            {
                handleInbound.Deserialize(buffer);
            }
        }
    }
}
