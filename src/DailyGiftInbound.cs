/*
 * Reads a daily gift reply: an error code byte, then, only when it is zero, a byte count of
 * rewards, each parsed by RewardServer.
 */
using System.Collections.Generic;
using ConstDefine;
using UnityEngine;
using UnifiedNetwork;

public class DailyGiftInbound : Inbound
{
	public int errorCode;
	public List<RewardServer> rewards;
	public void Deserialize (ByteBuf buffer)
	{
		errorCode = buffer.GetByte ();
		if (errorCode == 0) {
			var length = buffer.GetByte ();
			rewards = new List<RewardServer> (length);
			for (int i = 0; i < length; i++) {
				rewards.Add (new RewardServer (buffer));
			}
		}
	}
}
