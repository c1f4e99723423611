/// <summary>
/// Plain record of an id and four integer values, with no logic.
/// </summary>
public class InfoItemServer
{
	public int id;

	public int value1;

	public int value2;

	public int value3;

	public int value4;
}
