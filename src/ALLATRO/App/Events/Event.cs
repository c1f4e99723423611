using System;
using System.Collections.Generic;
using ALLATRO.App.Common.TimeSchedules;
using UnifiedNetwork;
using UnityEngine;

namespace ALLATRO.App.Events
{
	public class Event 
	{
		public  int Id { get; set; }
		public List<EventData> Data { get; set; }
		public TimeSchedule Schedule { get; set; }

		/// <summary>
		/// Field order here must match the server's byte layout exactly: short id, byte count, that
		/// many EventData records, then the schedule.
		/// </summary>
		public void Deserialize(ByteBuf buffer)
		{
			// Id is read as a short but stored in an int.
			Id = buffer.GetShort();
			byte length = buffer.GetByte();
			// Pre-sizes the list to the byte count read from the wire, which is 0 to 255.
			Data = new List<EventData>(length);
			for (int i = 0; i < length; ++i)
			{
				var itemData = new EventData();
				itemData.Deserialize(buffer);
				Data.Add(itemData);
			}
			// The schedule comes after all data records, so a misread EventData shifts the
			// schedule bytes too.
			Schedule = new TimeSchedule();
			Schedule.Deserialize(buffer);
		}
	}

	// dữ liệu định nghĩa cho event
	public class EventData
	{
		public int Id { get; set; } // đánh số chạy theo danh sách khuyến mại
		public int Type { get; set; } // bonus, discount
		public int Mode { get; set; } // Mode cho từng chương trình (chưa sử dụng)
		public int ItemType { get; set; } // Loại object tương tác
		public List<int> ItemIds { get; set; } //list object tương tác -1 cho all
		public int Value { get; set; } // Số bonus, phần trăm discount , ALL: tất cả object
		public int Time { get; set; }  // số lần thực hiện hoạt động này của 1 người chơi, 0 để ALL: vô số lần
									   /*
			VÍ DỤ:
			Giảm giá cho gói Ruby 50% , mỗi người chơi chỉ mua 5 lần
			{
				Id : 1, type : 1, mode : 1, ItemType: 6, ItemIds:[5], Value:50, Time:5
			}

			double quantity item Bot Fisher-----------EVENT ALPHA - TEST VIP LEADEBOARD-----------
			{
				Id : 2, type : 2, mode : 1, ItemType: 59, ItemIds:[6], Value:0.0, Time:4
			}
			*/

		
		public void Deserialize(ByteBuf buffer)
		{
			Id = buffer.GetByte();
			Type = buffer.GetByte();
			Mode = buffer.GetByte();
			ItemType = buffer.GetByte();
			// A zero count leaves ItemIds empty but not null.
			var len = buffer.GetByte();
			ItemIds = new List<int>();
			for (int i = 0; i < len; ++i) {
				ItemIds.Add (buffer.GetByte ());
			}
			Value = buffer.GetShort();
			// Time 0 means no per-player limit, as IsMax in MEventData treats it.
			Time = buffer.GetByte();
		}
	}


}
