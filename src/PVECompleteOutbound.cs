using UnifiedNetwork;

/// <summary>
/// PVE match result (op 110): mode, msgId (the same on a resend), result (1 win, 2 draw, 3 lose),
/// then the match statistics.
/// </summary>
public class PVECompleteOutbound : Outbound
{
	public int mode;
	public int msgId;
	public int result;
	public StatisticDataIngame statisticDataIngame;

	public void Serialize(ByteBuf buffer)
	{
		buffer.PutByte((byte)mode);
		buffer.PutInt(msgId);
		buffer.PutByte((byte)result);
		StatisticDataIngame s = statisticDataIngame;
		buffer.PutShort((short)s.campainId);
		buffer.PutByte((byte)s.star);
		buffer.PutShort((short)s.collectedCoinNum);
		buffer.PutShort((short)s.collectedItemNum);
		buffer.PutShort((short)s.usedSkillNum);
		buffer.PutShort((short)s.usedItemNum);
		buffer.PutBool(s.isMapClear);
		buffer.PutShort((short)s.killedBotNum);
		buffer.PutShort((short)s.killedBossNum);
		buffer.PutShort((short)s.destroyedFortressNum);
		buffer.PutShort((short)s.kill);
		buffer.PutByte((byte)s.listItem.Count);
		for (int i = 0; i < s.listItem.Count; i++)
		{
			buffer.PutByte((byte)s.listItem[i]);
		}
	}
}
