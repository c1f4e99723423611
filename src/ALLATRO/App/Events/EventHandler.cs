/*
 * Handles game-event data on its own opcode, using the same pattern as chat. BaseEventInbound
 * reads the sub-op byte and passes the buffer to OnEventDeserialize, which fills the reused
 * inbound for that sub-op. OnEventActions then forwards it to onGetEvents or
 * onGetEventPlayerDatas. Each request method sends only the opcode and a sub-op, with no payload.
 */
using System;
using System.Collections.Generic;
using UnifiedNetwork;

namespace ALLATRO.App.Events
{
	/// <summary>
	/// Registered for the event opcode. It reads just the sub-op byte, and the handler's inbound
	/// for that sub-op reads the rest.
	/// </summary>
	public class BaseEventInbound : Inbound 
	{
		private EventHandler handler;

		public BaseEventInbound(EventHandler handler) 
		{
			this.handler = handler;
		}

		public byte subOpCode { get; set; }

		public void Deserialize(ByteBuf buffer) 
		{
			subOpCode = buffer.GetByte ();
			handler.OnEventDeserialize (subOpCode, buffer);
		}
	}

	public class EventHandler : AbstractHandler 
	{
		private const byte OP_CODE_EVENT = 253;

		public Action<GetAllActiveEventInbound> onGetEvents;
		public Action<GetAllEventPlayerDataInbound> onGetEventPlayerDatas;

		/// <summary>
		/// Created once per handler. Every response of a given sub-op overwrites the same object.
		/// </summary>
		private Dictionary<byte, Inbound> inbounds;

		public EventHandler(Connector connector) : base(connector) 
		{
			inbounds = new Dictionary<byte, Inbound>();
			inbounds.Add(EventSubOpCode.GET_ALL_ACTIVE_EVENT, new GetAllActiveEventInbound());
			inbounds.Add(EventSubOpCode.GET_ALL_EVENT_PLAYER_DATA, new GetAllEventPlayerDataInbound());

			RegisterAllReceiver();
		}

		public void RegisterAllReceiver() 
		{
			RegisterReceiver(OP_CODE_EVENT, new BaseEventInbound(this), OnEventActions);
		}

		public void GetAllEvents () 
		{
			connector.Send (OP_CODE_EVENT, EventSubOpCode.GET_ALL_ACTIVE_EVENT);
		}

		public void GetAllEventPlayerDatas () 
		{
			connector.Send (OP_CODE_EVENT, EventSubOpCode.GET_ALL_EVENT_PLAYER_DATA);
		}

		public void OnEventDeserialize(byte subOpCode, ByteBuf buffer) 
		{
			Inbound inbound;
			// An unrecognised sub-op is ignored and its payload is left unread.
			if (inbounds.TryGetValue(subOpCode, out inbound)) 
			{
				inbound.Deserialize(buffer);
			}
		}

		private void OnEventActions(Inbound inbound) 
		{
			// subOpCode was stored by BaseEventInbound.Deserialize, and the cast matches the
			// receiver paired with this callback.
			BaseEventInbound baseInbound = (BaseEventInbound)inbound;
			Inbound deserialized;
			if (inbounds.TryGetValue(baseInbound.subOpCode, out deserialized))
			{
				switch(baseInbound.subOpCode) 
				{
					case EventSubOpCode.GET_ALL_ACTIVE_EVENT: onGetEvents ((GetAllActiveEventInbound)deserialized); break;
					case EventSubOpCode.GET_ALL_EVENT_PLAYER_DATA: onGetEventPlayerDatas ((GetAllEventPlayerDataInbound)deserialized); break;
				}
			}
		}
	}
}
