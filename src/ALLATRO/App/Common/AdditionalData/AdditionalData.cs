using UnifiedNetwork;

namespace ALLATRO.App.Common.AdditionalData
{
	/// <summary>
	/// One tagged value attached to a news item: tag, then the value as text (tag 1 holds epoch
	/// seconds).
	/// </summary>
	public class AdditionalData : Inbound
	{
		public int Tag { get; set; }
		public string Value { get; set; }

		public void Deserialize(ByteBuf buffer)
		{
			Tag = buffer.GetByte();
			Value = buffer.GetString(true);
		}
	}
}
