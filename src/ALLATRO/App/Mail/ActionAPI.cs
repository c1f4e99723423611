// The game's own ActionAPI (missing from the first commit): the mail sub-opcodes as MailHandler names them
// (MailSubOpCode).
namespace ALLATRO.App.Mail
{
	public enum ActionAPI : byte
	{
		GET_MAILS = MailSubOpCode.GET_MAILS,
		NEW_MAIL_NOTIFICATION = MailSubOpCode.NEW_MAIL_NOTIFICATION,
		CREATE_MAIL = MailSubOpCode.CREATE_MAIL,
		CREATE_FEEDBACK_MAIL = MailSubOpCode.CREATE_FEEDBACK_MAIL,
		OPEN_MAIL = MailSubOpCode.OPEN_MAIL,
		CLAIM_MAIL_REWARD = MailSubOpCode.CLAIM_MAIL_REWARD,
		DELETE_MAIL = MailSubOpCode.DELETE_MAIL,
		DELETE_OPENED_MAILS = MailSubOpCode.DELETE_OPENED_MAILS
	}
}
