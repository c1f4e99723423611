/*
 * Reads the login reply into a new Profile in the exact order the server writes it, so any added
 * or reordered field has to change both sides together. Each list arrives as a u8 count followed
 * by its entries, and the finished profile goes to GameManager as the last step.
 */
using UnifiedNetwork;

/// <summary>
/// Login reply (op 3): code (0 success); on success the player's profile, which becomes
/// GameManager's profile at once, since LoginHandler reads it there.
/// </summary>
public class LoginInbound : Inbound
{
	public bool isLoginSuccess;
	public Profile profile;

	public void Deserialize(ByteBuf buffer)
	{
		// Any non-zero code returns at once, so profile keeps its previous value, which is null on
		// a fresh instance.
		isLoginSuccess = buffer.GetByte() == 0;
		if (!isLoginSuccess)
		{
			return;
		}
		profile = new Profile();
		profile.userId = buffer.GetLong();
		profile.name = buffer.GetString(true);
		profile.coin = buffer.GetInt();
		profile.diamond = buffer.GetInt();
		profile.level = buffer.GetByte();
		profile.experience = buffer.GetInt();
		profile.mmr = buffer.GetInt();
		profile.avatarId = buffer.GetByte();
		profile.flagId = buffer.GetByte();
		profile.renameCount = buffer.GetByte();
		// A u8 count caps every list at 255 entries.
		int length = buffer.GetByte();
		for (int i = 0; i < length; i++)
		{
			HeroProfile hero = new HeroProfile();
			hero.id = buffer.GetByte();
			hero.level = buffer.GetByte();
			hero.star = buffer.GetByte();
			hero.element = buffer.GetByte();
			hero.gender = buffer.GetByte();
			profile.listHero.Add(hero);
		}
		length = buffer.GetByte();
		for (int i = 0; i < length; i++)
		{
			CampaignProfile campaign = new CampaignProfile();
			campaign.id = buffer.GetByte();
			campaign.star = buffer.GetByte();
			profile.listCampaign.Add(campaign);
		}
		length = buffer.GetByte();
		for (int i = 0; i < length; i++)
		{
			ItemHeroProfile item = new ItemHeroProfile();
			item.id = buffer.GetByte();
			item.quantity = buffer.GetInt();
			profile.listItem.Add(item);
		}
		length = buffer.GetByte();
		for (int i = 0; i < length; i++)
		{
			int key = buffer.GetByte();
			// A repeated key overwrites the value read earlier for it.
			profile.playerStatistic[key] = buffer.GetInt();
		}
		length = buffer.GetByte();
		for (int i = 0; i < length; i++)
		{
			profile.listAchievementRewarded.Add(buffer.GetByte());
		}
		profile.secondofday = buffer.GetInt();
		profile.isReciveDailyGift = buffer.GetBool();
		profile.dailyLoginCount = buffer.GetByte();
		// The u8 length allows 0 to 255 bytes; zero gives an empty array.
		profile.reconnectKey = new byte[buffer.GetByte()];
		for (int i = 0; i < profile.reconnectKey.Length; i++)
		{
			profile.reconnectKey[i] = buffer.GetByte();
		}
		// Each of these three constructors reads its own fields, so their order here is part of
		// the wire layout.
		profile.chestFree = new ChestFreeProfile(buffer);
		profile.chestWin = new ChestWinProfile(buffer);
		profile.spin = new SpinProfile(buffer);
		length = buffer.GetByte();
		for (int i = 0; i < length; i++)
		{
			profile.listRoadMapAdReceiveds.Add(buffer.GetByte());
		}
		// If any read above throws, this assignment never runs and GameManager keeps its old
		// profile.
		GameManager.instance.data.profile = profile;
	}
}
