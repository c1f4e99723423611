using UnifiedNetwork;

/// <summary>
/// One friend in a friend list: id, name, mmr, level, avatar, Facebook id.
/// </summary>
public class FriendInfo : Inbound
{
	public long id;
	public string username;
	public int mmr;
	public int level;
	public int avatarId;
	public long fbId;

	public void Deserialize(ByteBuf buffer)
	{
		id = buffer.GetLong();
		username = buffer.GetString(true);
		mmr = buffer.GetInt();
		level = buffer.GetByte();
		avatarId = buffer.GetByte();
		fbId = buffer.GetLong();
	}
}
