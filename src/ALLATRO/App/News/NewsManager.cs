/*
 * Caches the news list in front of NewsHandler. GetNews() asks the server only while isNeedRefresh
 * is set. A reply with code 0 clears the flag, and a new-news notification sets it again, so the
 * next call refetches. Results reach the caller through the three listeners given to
 * RegisterListener, which must be registered before GetNews() serves from the cache.
 */
using System;
using System.Collections.Generic;
using UnifiedNetwork;
using UnityEngine;

namespace ALLATRO.App.News
{
	public class NewsManager
	{
		private NewsHandler newsHandler;

		private Action<byte, List<News>> onGetAllNews;

		private Action<byte, List<News>> onGetNews;

		private Action onGetNewsNotification;

		private bool isNeedRefresh = true;
		public List<News> newsList;

		public NewsManager(Connector connector)
		{
			newsHandler = new NewsHandler(connector);
			newsHandler.onGetAllNews = OnGetAllNews;
			newsHandler.onGetNews = this.OnGetNews;
			newsHandler.onGetNewsNotification = OnGetNewsNotification;
		}

		public void RegisterListener(Action<byte, List<News>> onGetAllNews, Action<byte, List<News>> onGetNews, Action onGetNewsNotification)
		{
			this.onGetAllNews = onGetAllNews;
			this.onGetNews = onGetNews;
			this.onGetNewsNotification = onGetNewsNotification;
		}

		public void GetNews()
		{
			if (isNeedRefresh)
			{
				newsHandler.GetAllNews();
			}
			else
			{
				// Served from the cache with code 0; newsList is the last list stored by either
				// reply handler.
				onGetAllNews.Invoke(0, newsList);
			}
		}

		public void GetNews(byte offset, byte limit)
		{
			newsHandler.GetNews(offset, limit);
		}

		private void OnGetAllNews(GetNewsInbound inbound)
		{
			if (inbound.Code == 0)
			{
				isNeedRefresh = false;
			}
			newsList = inbound.ListNews;
			if (onGetAllNews != null)
			{
				onGetAllNews.Invoke(inbound.Code, inbound.ListNews);
			}
		}

		private void OnGetNews(GetNewsInbound inbound)
		{
			if (inbound.Code == 0)
			{
				isNeedRefresh = false;
			}
			// A paged reply also replaces newsList, so a later cached GetNews() returns this page
			// rather than the full list.
			newsList = inbound.ListNews;
			if (onGetNews != null)
			{
				onGetNews.Invoke(inbound.Code, inbound.ListNews);
			}
		}

		private void OnGetNewsNotification(NewsNotificationInbound inbound)
		{
			isNeedRefresh = true;
			if (onGetNewsNotification != null)
			{
				onGetNewsNotification.Invoke();
			}
		}
	}
}
