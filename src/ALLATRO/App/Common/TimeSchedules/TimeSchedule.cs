using System;
using UnifiedNetwork;

namespace ALLATRO.App.Common.TimeSchedules
{
	/// <summary>
	/// When an event or a news item runs: the repeat type, then start and end as epoch
	/// milliseconds, kept as UTC times.
	/// </summary>
	public class TimeSchedule : Inbound
	{
		public TimeType Type { get; set; }
		public DateTime StartTime { get; set; }
		public DateTime EndTime { get; set; }

		public void Deserialize(ByteBuf buffer)
		{
			Type = (TimeType)buffer.GetByte();
			StartTime = DateTimeOffset.FromUnixTimeMilliseconds(buffer.GetLong()).UtcDateTime;
			EndTime = DateTimeOffset.FromUnixTimeMilliseconds(buffer.GetLong()).UtcDateTime;
		}
	}
}
