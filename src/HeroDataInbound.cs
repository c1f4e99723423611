/*
 * Reads the hero bundle and installs each hero's stats and skill into GameManager's data.
 * Deserialize compares the received version with the profile's bundleVersionHero. Only when they
 * differ does it keep a raw copy of the message in data and pass the same buffer on to
 * _Deserialize. _Deserialize reads the shared level and star caps, then each hero's id, and Read
 * fills a HeroBase<T> and its skill of type T. The id picks which GameManager field receives the
 * result.
 */
using System;
using System.Collections.Generic;
using UnifiedNetwork;

/// <summary>
/// Hero bundle (op 41): version; if new, levelMax u8, starMax u8, then per hero its server id u8,
/// its HeroBase table and its skill.
/// </summary>
public class HeroDataInbound : Inbound
{
	public byte[] data;
	public int versionNew;
	public int versionOld;

	public void Deserialize(ByteBuf buffer)
	{
		versionOld = (int)ProfileManager.userProfile.bundleVersionHero;
		versionNew = buffer.GetByte();
		// On a matching version nothing more is read and data is not set.
		if (versionNew == versionOld)
		{
			return;
		}
		// Kept from the opcode on, so SaveDataServer's loader skips opcode and version.
		data = new byte[buffer.writePos - 2];
		// With writePos 40, bytes 2 through 39 are copied, 38 in all.
		Buffer.BlockCopy(buffer.Data, 2, data, 0, buffer.writePos - 2);
		_Deserialize(buffer);
	}

	public void _Deserialize(ByteBuf buffer)
	{
		// Both caps are read once and given to every hero in the loop.
		int levelMax = buffer.GetByte();
		int starMax = buffer.GetByte();
		int length = buffer.GetByte();
		for (int i = 0; i < length; i++)
		{
			int id = buffer.GetByte();
			switch ((TypeHeroServer)id)
			{
				case TypeHeroServer.DEFAULT:
					GameManager.instance.data.infoDefault = Read<Default>(buffer, id, levelMax, starMax);
					break;
				case TypeHeroServer.IRON_MAN:
					GameManager.instance.data.infoIronMan = Read<IronMan>(buffer, id, levelMax, starMax);
					break;
				case TypeHeroServer.HULK:
					GameManager.instance.data.infoHulk = Read<Hulk>(buffer, id, levelMax, starMax);
					break;
				case TypeHeroServer.CAPTAIN_AMERICA:
					GameManager.instance.data.infoCaptainAmerica = Read<CaptainAmerica>(buffer, id, levelMax, starMax);
					break;
				case TypeHeroServer.HUMAN_TORCH:
					GameManager.instance.data.infoHumanTorch = Read<HumanTorch>(buffer, id, levelMax, starMax);
					break;
				case TypeHeroServer.WOLVERINE:
					GameManager.instance.data.infoWolverine = Read<Wolverine>(buffer, id, levelMax, starMax);
					break;
				case TypeHeroServer.WONDERWOMAN:
					GameManager.instance.data.infoWonderWoman = Read<WonderWoman>(buffer, id, levelMax, starMax);
					break;
				case TypeHeroServer.SPIDERMAN:
					GameManager.instance.data.infoSpiderMan = Read<SpiderMan>(buffer, id, levelMax, starMax);
					break;
				case TypeHeroServer.LOKI:
					GameManager.instance.data.infoLoki = Read<Loki>(buffer, id, levelMax, starMax);
					break;
				case TypeHeroServer.HAWKEYE:
					GameManager.instance.data.infoHawkeyes = Read<Hawkeyes>(buffer, id, levelMax, starMax);
					break;
			}
		}
	}

	static HeroBase<T> Read<T>(ByteBuf buffer, int id, int levelMax, int starMax) where T : Inbound, new()
	{
		HeroBase<T> hero = new HeroBase<T>();
		hero._id = id;
		hero.levelMax = levelMax;
		hero.starMax = starMax;
		// The base table precedes the skill in the stream, so this order must hold; both reads
		// advance the same buffer.
		hero.Deserialize(buffer);
		hero.skill = new T();
		hero.skill.Deserialize(buffer);
		return hero;
	}
}
