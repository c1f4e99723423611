/*
 * Holds how many times the player has used one event entry, read from the buffer as a short event
 * id followed by three single bytes.
 */
using UnityEngine;
using UnifiedNetwork;

namespace ALLATRO.App.Events
{
	public class EventPlayerData 
	{
		public EventPlayerData() {}

		public int EventId { get; set; }
		public int EventDataId { get; set; }
		public int ItemId { get; set; }
		public int Time { get; set; } // Số lần đã thực hiện

		public void Deserialize(ByteBuf buffer)
		{
			EventId = buffer.GetShort ();
			EventDataId = buffer.GetByte ();
			ItemId = buffer.GetByte ();
			Time = buffer.GetByte ();
		}
	}
}
