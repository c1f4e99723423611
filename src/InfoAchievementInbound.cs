/*
 * Reads one achievement definition: byte id and group, then name id, description id, quantity,
 * diamond and experience as four-byte values, then the statistic index and place as bytes.
 */
using ConstDefine;
using UnifiedNetwork;

public class InfoAchievementInbound : Inbound
{
	public int id;
	public int group;
	public int nameId;
	public int descriptionId;
	public int quantity;
	public int diamond;
	public int exp;
	public int playerStatisticIndex;
    public int place;

	public void Deserialize (ByteBuf buffer)
	{
		id = buffer.GetByte ();
		group = buffer.GetByte ();
		nameId = buffer.GetInt ();
		descriptionId = buffer.GetInt ();
		quantity = buffer.GetInt ();
		diamond = buffer.GetInt ();
		exp = buffer.GetInt ();
		playerStatisticIndex = buffer.GetByte ();
        place = buffer.GetByte();
    }
}
