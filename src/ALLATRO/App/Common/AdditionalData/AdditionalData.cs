// The game's own AdditionalData (missing from the first commit): one tagged value a news item carries (tag u8, value
// str); tag 1 holds epoch seconds (GameConnector.ConvertData).
using UnifiedNetwork;

namespace ALLATRO.App.Common.AdditionalData
{
	public class AdditionalData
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
