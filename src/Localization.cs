// The game's own Localization. The texts are not in the project: a key shows as
// itself, a numeric id as "#id".
public static class Localization
{
	public static string Get(string key)
	{
		return key;
	}

	public static string Get(int id)
	{
		return "#" + id;
	}
}
