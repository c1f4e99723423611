/*
 * Limits used by the mail code; MAX_NUMBER_MAILS is the default fetch size.
 */
namespace ALLATRO.App.Mail
{
	public class MailConstants
	{
		public const int MAX_NUMBER_MAILS = 50;
		public const int DAYS_BEFORE_EXPIRE = 90;
		public const int MAX_CONTENT_LENGTH = 2048;
	}
}
