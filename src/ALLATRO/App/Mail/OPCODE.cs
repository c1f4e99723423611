// The game's own OPCODE (missing from the first commit): the mail protocol's opcode (252, DESIGN.md).
namespace ALLATRO.App.Mail
{
	public static class OPCODE
	{
		public const byte MAIL = 252;
	}
}
