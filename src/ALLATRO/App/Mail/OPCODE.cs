namespace ALLATRO.App.Mail
{
	/// <summary>
	/// The mail protocol's opcode; the sub-opcodes are MailSubOpCode.
	/// </summary>
	public static class OPCODE
	{
		public const byte MAIL = 252;
	}
}
