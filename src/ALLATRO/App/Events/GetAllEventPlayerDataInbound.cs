/*
 * Reads the reply carrying the player's event usage records: a status byte and then, only when
 * that byte is zero, a one-byte count followed by that many records.
 */
using System.Collections.Generic;
using UnityEngine;
using UnifiedNetwork;

namespace ALLATRO.App.Events
{
	/**
	 * RESPONSE_GET_ALL_EVENT_PLAYER_DATA
	 Nếu sukses sẽ là 1 List<PlayerEvent data>
	 */
	public class GetAllEventPlayerDataInbound : Inbound
	{
		public GetAllEventPlayerDataInbound() { }
		
		public byte Code { get; set; }

		public List<EventPlayerData> ListEventPlayerData { get; set; }

		public void Deserialize(ByteBuf buffer) {
			Code = buffer.GetByte ();
			// OK
			if (Code == 0) {
				// The count is one byte, so there are at most 255 records; on a nonzero code
				// ListEventPlayerData is not assigned at all.
				byte lengthList = buffer.GetByte ();
				ListEventPlayerData = new List<EventPlayerData> ();
				for (int i = 0; i < lengthList; i++) {
					EventPlayerData eventPlayerData = new EventPlayerData ();
					eventPlayerData.Deserialize (buffer);

					ListEventPlayerData.Add (eventPlayerData);
				}
			}
		}
	}
}
