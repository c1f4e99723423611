using System.Collections.Generic;
using UnifiedNetwork;
using UnityEngine;

namespace ALLATRO.App.News
{
	public class NewsSubOpCode
	{
		public const byte NO_ACTION = 0;

		/// <summary>
		/// ---------- Request ---------- 
		/// 0 byte: code 
		/// ---------- Response ---------- 
		/// Success: 0 byte: code 
		/// 1 byte: numbers of News 
		/// News
		/// Error: 0 byte code 
		/// </summary>
		public const byte GET_ALL_NEWS = 1;

		/// <summary>
		/// ---------- Request ---------- 
		/// 0 byte: code 
		/// 1 byte: offset 
		/// 1 byte: limit 
		/// ---------- Response ---------- 
		/// Success: 0 byte: code 
		/// 1 byte: number of News 
		/// News
		/// Error: 0 byte code 
		/// </summary>
		public const byte GET_NEWS = 2;

		public const byte NEW_NEWS_NOTIFICATION = 3;
	}

	public class BaseNewsInbound : Inbound
	{
		public byte subOpCode { get; set; }
		private NewsHandler handler;

		public BaseNewsInbound(NewsHandler handler)
		{
			this.handler = handler;
		}

		public void Deserialize(ByteBuf buffer)
		{
			subOpCode = buffer.GetByte();
			handler.OnNewsDeserialize(subOpCode, buffer);
		}
	}

	public class GetAllNewsInbound : Inbound
	{
		public byte Code { get; set; }

		public List<News> ListNews { get; set; }

		public GetAllNewsInbound()
		{
		}

		public void Deserialize(ByteBuf buffer)
		{
			Code = buffer.GetByte();
			if (Code == 0)
			{
				int len = buffer.GetByte();
				ListNews = new List<News>();
				for (int i = 0; i < len; i++)
				{
					News news = new News();
					news.Deserialize(buffer);
					ListNews.Add(news);
				}
			}
		}
	}

	public class GetNewsInbound : Inbound
	{
		public byte Code { get; set; }

		public List<News> ListNews { get; set; }

		public GetNewsInbound()
		{
		}

		public void Deserialize(ByteBuf buffer)
		{
			Code = buffer.GetByte();
			if (Code == 0)
			{
				int len = buffer.GetByte();
				ListNews = new List<News>();
				for (int i = 0; i < len; i++)
				{
					News news = new News();
					news.Deserialize(buffer);
					ListNews.Add(news);
				}
			}
		}
	}
}
