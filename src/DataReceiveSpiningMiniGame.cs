/// <summary>
/// Empty class that declares no members, so instances carry no data.
/// </summary>
public class DataReceiveSpiningMiniGame
{
}
