/*
 * Builds the campaign-result message, filling its counters from the match's in-game statistics
 * when MainManage holds them and otherwise sending the values the caller set on the fields, then
 * writing them in a fixed order.
 */
using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// Campaign level result (op 31), resent with the same msgId after a reconnect.
/// </summary>
public class CampaignCompleteOutbound : Outbound
{
	public int msgId;
	public int campainId;
	public int star;
	public int usedItemNum;
	public List<int> listItem;
	public int usedSkillNum;
	public int collectedItemNum;
	public int killedBotNum;
	public int killedBossNum;
	public int destroyedFortressNum;
	public bool isMapClear;

	public CampaignCompleteOutbound()
	{
		listItem = new List<int>();
	}

	/// <summary>
	/// A level's end (CampaignSceneManager.DataCampaignComplete) counts its result in the match's
	/// statistics; those are what is sent.
	/// </summary>
	public void Serialize(ByteBuf buffer)
	{
		// With no MainManage or no statistics, nothing is overwritten, so listItem stays the empty
		// list from the constructor unless the caller replaced it.
		StatisticDataIngame statistic = MainManage.instance != null ? MainManage.instance.statisticDataIngame : null;
		if (statistic != null)
		{
			star = statistic.star;
			usedItemNum = statistic.usedItemNum;
			listItem = statistic.listItem;
			usedSkillNum = statistic.usedSkillNum;
			collectedItemNum = statistic.collectedItemNum;
			killedBotNum = statistic.killedBotNum;
			killedBossNum = statistic.killedBossNum;
			destroyedFortressNum = statistic.destroyedFortressNum;
			isMapClear = statistic.isMapClear;
		}
		// The write order from here on is the message layout, so reordering or resizing a field
		// changes what is sent.
		buffer.PutInt(msgId);
		buffer.PutShort((short)campainId);
		buffer.PutByte((byte)star);
		buffer.PutShort((short)usedItemNum);
		// The item count goes out as one byte ahead of the ids: listItem {2, 5} writes 2, then 2
		// and 5.
		buffer.PutByte((byte)listItem.Count);
		for (int i = 0; i < listItem.Count; i++)
		{
			buffer.PutByte((byte)listItem[i]);
		}
		buffer.PutShort((short)usedSkillNum);
		buffer.PutShort((short)collectedItemNum);
		buffer.PutShort((short)killedBotNum);
		buffer.PutShort((short)killedBossNum);
		buffer.PutShort((short)destroyedFortressNum);
		buffer.PutBool(isMapClear);
	}
}
