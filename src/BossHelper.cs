/// <summary>
/// Reports whether a cell in a row-major grid, x columns by y rows, has a neighbour to its left,
/// right, above or below.
/// </summary>
public class BossHelper {

public static bool IsLeft(int position, NodeMap[] matrix, int x, int y)
	{
		if (position % x == 0)
		{
			return false;
		}
		
		return true;
	}
	
	public static bool IsRight(int position, NodeMap[] matrix, int x, int y)
	{
		if ((position + 1) % x == 0)
		{
			return false;
		}
		
		return true;
	}
	
	public static bool IsUp(int position, NodeMap[] matrix, int x, int y)
	{
		if (position < x)
		{
			return false;
		}
		
		return true;
	}
	
	public static bool IsDown(int position, NodeMap[] matrix, int x, int y)
	{
		// For x 4 and y 3, positions above 7 are the bottom row.
		if (position > x * (y - 1) - 1)
		{
			return false;
		}
		
		return true;
	}

}
