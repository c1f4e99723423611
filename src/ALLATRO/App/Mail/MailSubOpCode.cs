namespace ALLATRO.App.Mail
{
	/// <summary>
	/// Sub-operation codes of the mail protocol. They must match the server's values.
	/// </summary>
	public class MailSubOpCode
	{
		public const byte NO_ACTION = 0;
		public const byte GET_MAILS = 1;
		public const byte NEW_MAIL_NOTIFICATION = 2;
		public const byte CREATE_MAIL = 10;
		public const byte CREATE_FEEDBACK_MAIL = 11;
		public const byte OPEN_MAIL = 20;
		public const byte CLAIM_MAIL_REWARD = 21;
		public const byte DELETE_MAIL = 30;
		public const byte DELETE_OPENED_MAILS = 31;
	}
}
