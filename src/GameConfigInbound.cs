/*
 * Reads game settings in a fixed order: version, friend limit, PvP unlock level, two leaderboard
 * id strings, then surrender MMR; each number is one byte.
 */
using ConstDefine;
using UnifiedNetwork;

public class GameConfigInbound : Inbound
{
	public int version;
	public int maxFriend;
	public int unlockPvpLevel;
	public string campaignLeaderboardId;
	public string mmrLeaderboardId;
	public int surrenderMmr;

	public void Deserialize (ByteBuf buffer)
	{
		version = buffer.GetByte ();
		maxFriend = buffer.GetByte ();
		unlockPvpLevel = buffer.GetByte ();
        campaignLeaderboardId = buffer.GetString(true);
		mmrLeaderboardId = buffer.GetString (true);
		surrenderMmr = buffer.GetByte ();
	}
}
