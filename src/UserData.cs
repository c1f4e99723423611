/*
 * Profile records for campaigns, chests, heroes and hero items. The two chest types read their
 * fields from a ByteBuf in a fixed order, and ChestWinProfile keeps the score it had before its
 * first update.
 */
using UnifiedNetwork;

public class CampaignProfile
{
	public int id;

	public int star;
}
public class ChestFreeProfile
{
	public float countdown;

	public int countWatchVideo;

	public int secondVideoReduce;

	public ChestFreeProfile()
	{
	}

	public ChestFreeProfile(ByteBuf buffer)
	{
		// The int is stored as a float with no scaling.
		countdown = buffer.GetInt();
		countWatchVideo = buffer.GetByte();
		secondVideoReduce = buffer.GetUshort();
	}
}
public class ChestWinProfile
{
	public int score;

	public int maxScore;

	public float countdown;

	private int oldScore;

	public ChestWinProfile()
	{
	}

	public ChestWinProfile(ByteBuf buffer)
	{
		// -1 marks that AddScore has not run yet.
		oldScore = -1;
		score = buffer.GetByte();
		maxScore = buffer.GetByte();
		countdown = buffer.GetInt();
	}

	public void AddScore(int newScore)
	{
		// Only the first call saves the earlier score. With score 3 and maxScore 6, AddScore(5)
		// then AddScore(7) leaves oldScore 3 and score 6.
		if (oldScore < 0)
		{
			oldScore = score;
		}
		score = newScore;
		if (score > maxScore)
		{
			score = maxScore;
		}
	}

	/// <summary>
	/// Returns -1 on a buffer-built instance before AddScore runs, and 0 on a parameterless one.
	/// </summary>
	public int GetOldScore()
	{
		return oldScore;
	}
}
public class HeroProfile
{
	public int id;

	public int level;

	public int star;

	public int element;

	public int gender;
}

public class ItemHeroProfile
{
	public int id;

	public int quantity;
}
