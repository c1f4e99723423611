/*
 * Reads a mini-game gift payload from a ByteBuf: two short durations, then a byte-counted group of
 * slots with rewards, then a byte-counted group of slots without rewards, merged into one list
 * sorted by slot.
 */
using System.Collections.Generic;
using System.Linq;
using UnifiedNetwork;
using UnityEngine;

public class DataInputGiftMiniGame
{
	public int watchVideoDuration;

	public int freeSpinDuration;

	public List<InfoItemMiniGame> spinItems;

	public DataInputGiftMiniGame()
	{
	}

	public DataInputGiftMiniGame(ByteBuf buffer)
	{
		watchVideoDuration = buffer.GetShort();
		freeSpinDuration = buffer.GetShort();
		int count = buffer.GetByte();
		spinItems = new List<InfoItemMiniGame>(count);
		for (int i = 0; i < count; i++)
		{
			InfoItemMiniGame infoItemMiniGame = new InfoItemMiniGame();
			infoItemMiniGame.slot = buffer.GetByte();
			infoItemMiniGame.reward = new RewardServer(buffer);
			spinItems.Add(infoItemMiniGame);
		}
		// Items in this second group carry only a slot, so their reward stays null.
		count = buffer.GetByte();
		for (int j = 0; j < count; j++)
		{
			InfoItemMiniGame infoItemMiniGame2 = new InfoItemMiniGame();
			infoItemMiniGame2.slot = buffer.GetByte();
			spinItems.Add(infoItemMiniGame2);
		}
		// OrderBy is stable, so equal slots keep the order they were read in.
		spinItems = spinItems.OrderBy((InfoItemMiniGame a) => a.slot).ToList();
	}
}
