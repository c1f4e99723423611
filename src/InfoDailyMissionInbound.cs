/*
 * Reads one daily mission entry in a wire order that differs from the field order: id first, then
 * the reward flag, and place last.
 */
using ConstDefine;
using UnifiedNetwork;

public class InfoDailyMissionInbound : Inbound
{
	public int place;
	public int id;
	public bool isRecieveReward;
	public int descriptionId;
	public int quantity;
	public int progressQuantity;
	public int coin;
	public int exp;
	public int randomCardNum;

	public void Deserialize (ByteBuf buffer)
	{
		id = buffer.GetByte ();
		// Description, target quantity, progress, coin and experience are two-byte values, and
		// each is read in this order.
		descriptionId = buffer.GetShort ();
		quantity = buffer.GetShort ();
		progressQuantity = buffer.GetShort ();
		coin = buffer.GetShort ();
		exp = buffer.GetShort ();
		randomCardNum = buffer.GetByte ();
		isRecieveReward = buffer.GetBool ();
		place = buffer.GetByte ();
	}
}
