/// <summary>
/// Holds one chat message: the sender's id, display name and text.
/// </summary>
public class ChatData
{
	public long playerId;

	public string playerName;

	public string message;
}
