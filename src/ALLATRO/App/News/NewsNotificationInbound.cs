/*
 * Marks a new-news notification; the message carries no payload to read.
 */
using UnifiedNetwork;
using UnityEngine;

namespace ALLATRO.App.News
{
	public class NewsNotificationInbound : Inbound
	{
		public NewsNotificationInbound()
		{
		}

		public void Deserialize(ByteBuf buffer)
		{
		}
	}
}
