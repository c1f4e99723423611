/*
 * Client side of the news protocol under opcode 247. A reply arrives as one message:
 * BaseNewsInbound reads the sub-opcode and calls OnNewsDeserialize, which fills the inbound
 * registered for it. When the connector later dispatches, OnNewsActions looks up that same object
 * by the sub-opcode and hands it to the matching callback. The three inbound objects are created
 * once and reused for every reply.
 */
using System;
using System.Collections.Generic;
using UnifiedNetwork;
using UnityEngine;

namespace ALLATRO.App.News
{
	public class NewsHandler : AbstractHandler
	{
		private const byte NEWS_OPCODE = 247;

		private Dictionary<byte, Inbound> inbounds;

		public Action<GetNewsInbound> onGetAllNews;

		public Action<GetNewsInbound> onGetNews;

		public Action<NewsNotificationInbound> onGetNewsNotification;

		public NewsHandler(Connector connector) : base(connector)
		{
			inbounds = new Dictionary<byte, Inbound>();
			// GET_ALL_NEWS replies use the same GetNewsInbound layout as GET_NEWS replies, each
			// with its own instance.
			inbounds.Add(NewsSubOpCode.GET_ALL_NEWS, new GetNewsInbound());
			inbounds.Add(NewsSubOpCode.GET_NEWS, new GetNewsInbound());
			inbounds.Add(NewsSubOpCode.NEW_NEWS_NOTIFICATION, new NewsNotificationInbound());
			RegisterAllReceiver();
		}

		public void RegisterAllReceiver()
		{
			RegisterReceiver(NEWS_OPCODE, new BaseNewsInbound(this), OnNewsActions);
		}

		public void GetAllNews()
		{
			connector.Send(NEWS_OPCODE, NewsSubOpCode.GET_ALL_NEWS);
		}

		/// <summary>
		/// Offset and limit are sent as single bytes, so values above 255 wrap; 300 is sent as 44.
		/// </summary>
		public void GetNews(int offset, int limit)
		{
			connector.Send(NEWS_OPCODE, NewsSubOpCode.GET_NEWS, (byte)offset, (byte)limit);
		}

		public void OnNewsDeserialize(byte subOpCode, ByteBuf buffer)
		{
			Inbound inbound = null;
			if (inbounds.TryGetValue(subOpCode, out inbound))
			{
				inbound.Deserialize(buffer);
			}
		}

		private void OnNewsActions(Inbound inbound)
		{
			var baseNewsInbound = (BaseNewsInbound)inbound;
			Inbound getInbound = null;
			if (inbounds.TryGetValue(baseNewsInbound.subOpCode, out getInbound))
			{
				switch (baseNewsInbound.subOpCode)
				{
					case NewsSubOpCode.GET_ALL_NEWS:
						onGetAllNews(((GetNewsInbound)getInbound));
						break;
					case NewsSubOpCode.GET_NEWS:
						onGetNews(((GetNewsInbound)getInbound));
						break;
					case NewsSubOpCode.NEW_NEWS_NOTIFICATION:
						onGetNewsNotification(((NewsNotificationInbound)getInbound));
						break;
				}
			}
		}
	}
}
