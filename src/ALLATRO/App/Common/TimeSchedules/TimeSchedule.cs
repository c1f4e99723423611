// The game's own TimeSchedule (missing from the first commit): when an event or a news item runs, as the server
// sends it: type u8 (TimeType), start and end as i64 milliseconds since the epoch (UTC).
using System;
using UnifiedNetwork;

namespace ALLATRO.App.Common.TimeSchedules
{
	public class TimeSchedule
	{
		public TimeType Type { get; set; }

		public DateTime StartTime { get; set; }

		public DateTime EndTime { get; set; }

		public void Deserialize(ByteBuf buffer)
		{
			Type = (TimeType)buffer.GetByte();
			StartTime = TimeUtils.ToDateTimeFromMilisecond(buffer.GetLong());
			EndTime = TimeUtils.ToDateTimeFromMilisecond(buffer.GetLong());
		}
	}
}
