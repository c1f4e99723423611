/*
 * Sub-operation bytes under the event opcode, one per request kind.
 */
namespace ALLATRO.App.Events 
{
	public class EventSubOpCode 
	{
		public const byte NO_ACTION = 0x00;
		public const byte GET_ALL_ACTIVE_EVENT = 0x01;
		public const byte GET_ALL_EVENT_PLAYER_DATA = 0x02;
	}
}
