/*
 * Caches the active events and the player's event data that EventHandler fetches. It hands results
 * to listeners set through RegisterListener. Active events are fetched from the server only until
 * the first response; later GetEvents calls answer from the cache with code 0. Player event data
 * is requested again on every call.
 */
using System;
using System.Collections.Generic;
using UnifiedNetwork;

namespace ALLATRO.App.Events 
{
	public class EventManager 
	{
		EventHandler eventHandler;
		private Action<byte, List<Event>> onGetAllActiveEvents;
		private Action<byte, List<EventPlayerData>> onGetEventPlayerDatas;

		public List<Event> events;
		public List<EventPlayerData> eventPlayerDatas;

		/// <summary>
		/// After the active events' response, GetEvents serves the cached list instead of asking the
		/// server.
		/// Nothing sets this flag back to true.
		/// </summary>
		private bool isNeedRefresh = true;

		public EventManager(Connector connector) 
		{
			eventHandler = new EventHandler (connector);
			eventHandler.onGetEvents = OnGetAllActiveEvents;
			eventHandler.onGetEventPlayerDatas = OnGetEventPlayerDatas;
		}

		public void RegisterListener(Action<byte, List<Event>> onGetAllEvents, Action<byte, List<EventPlayerData>> onGetEventPlayerDatas)
		{
			this.onGetAllActiveEvents = onGetAllEvents;
			this.onGetEventPlayerDatas = onGetEventPlayerDatas;
		}

		public void GetEvents ()
		{
			// Before any response arrives, each call sends another request. After one, the
			// listener gets code 0 and the cached list.
			if (isNeedRefresh)
				eventHandler.GetAllEvents ();
			else
				onGetAllActiveEvents (0, events);
		}

		private void OnGetAllActiveEvents(GetAllActiveEventInbound inbound) 
		{
			isNeedRefresh = false;
			// Runs for any response code. The list stored here is whatever the inbound holds at
			// that point.
			events = inbound.ListEvent;
			onGetAllActiveEvents (inbound.Code, inbound.ListEvent);
		}

		public void GetEventPlayerDatas ()
		{
			eventHandler.GetAllEventPlayerDatas ();
		}

		private void OnGetEventPlayerDatas(GetAllEventPlayerDataInbound inbound) 
		{
			eventPlayerDatas = inbound.ListEventPlayerData;

			// The cache is updated even when no listener has been registered.
			if (onGetEventPlayerDatas != null)
				onGetEventPlayerDatas (inbound.Code, inbound.ListEventPlayerData);
		}
	}
}
