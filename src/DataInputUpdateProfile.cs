/// <summary>
/// Holds a single integer, offCode, with no parsing or logic.
/// </summary>
public class DataInputUpdateProfile
{
	public int offCode;
}
