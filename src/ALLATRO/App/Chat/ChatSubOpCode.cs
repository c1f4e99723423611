/*
 * Sub-operation bytes sent after the chat opcode, selecting the message kind.
 */
namespace ALLATRO.App.Chat
{
	public class ChatSubOpCode
	{
		public const byte NO_ACTION = 0x00;
		public const byte MESSAGE_FROM_CLIENT = 0x01;
		public const byte MESSAGE_TO_CLIENT = 0x02;
	}
}
