/*
 * Reads one news item from a ByteBuf in a fixed field order: id, title, content, image URL, action
 * URL, action code, a counted list of additional-data entries, a time schedule, then priority.
 * Lists of news are read back to back from one buffer, so changing any read order or width shifts
 * every later item.
 */
using System.Collections.Generic;
using ALLATRO.App.Common.AdditionalData;
using ALLATRO.App.Common.TimeSchedules;
using UnifiedNetwork;
using UnityEngine;

namespace ALLATRO.App.News
{
	public class News
	{
		public int Id { get; set; }

		public string Title { get; set; }

		public string Content { get; set; }

		public string ImageUrl { get; set; }

		public string ActionUrl { get; set; }

		public int ActionCode { get; set; }

		public int Priority { get; set; }

		public List<AdditionalData> AdditionalData { get; set; }

		public TimeSchedule Schedule { get; set; }
		public void Deserialize(ByteBuf buffer)
		{
			Id = buffer.GetShort();
			Title = buffer.GetString(true);
			Content = buffer.GetString(false);
			ImageUrl = buffer.GetString(true);
			ActionUrl = buffer.GetString(true);
			ActionCode = buffer.GetByte();
			// The count is a single byte, so at most 255 additional-data entries follow.
			int len = buffer.GetByte();
			AdditionalData = new List<AdditionalData>();
			for (int i = 0; i < len; i++)
			{
				var additionalData = new AdditionalData();
				additionalData.Deserialize(buffer);
				AdditionalData.Add(additionalData);
			}
			Schedule = new TimeSchedule();
			Schedule.Deserialize(buffer);
			Priority = buffer.GetByte();
		}
	}
}
