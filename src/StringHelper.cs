// The game's own StringHelper: the lines the spin screen's host says.
public static class StringHelper
{
	public static string[] Talk_Models = new string[]
	{
		"Spin the wheel!",
		"Good luck!",
		"Try your luck today!"
	};
}
