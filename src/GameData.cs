// The game's own class behind GameManager.instance.data:
// the profile, the game tables the data replies fill, the icon lists, and the event, chat and friend data of the
// session. The store's diamond packs are in GameDataServer.cs.
using System.Collections.Generic;
using System.Linq;
using ALLATRO.App.Events;
using ALLATRO.Sdk.Social;
using UnityEngine;

[System.Serializable]
public partial class GameData
{
	public Profile profile = new Profile();

	public HeroBase<Default> infoDefault = new HeroBase<Default>();

	public HeroBase<CaptainAmerica> infoCaptainAmerica = new HeroBase<CaptainAmerica>();

	public HeroBase<Hulk> infoHulk = new HeroBase<Hulk>();

	public HeroBase<HumanTorch> infoHumanTorch = new HeroBase<HumanTorch>();

	public HeroBase<IronMan> infoIronMan = new HeroBase<IronMan>();

	public HeroBase<Wolverine> infoWolverine = new HeroBase<Wolverine>();

	public HeroBase<WonderWoman> infoWonderWoman = new HeroBase<WonderWoman>();

	public HeroBase<SpiderMan> infoSpiderMan = new HeroBase<SpiderMan>();

	public HeroBase<Loki> infoLoki = new HeroBase<Loki>();

	public HeroBase<Hawkeyes> infoHawkeyes = new HeroBase<Hawkeyes>();

	public Sprite[] listIconHero = new Sprite[0];

	public Sprite[] listIconSkinHero = new Sprite[0];

	public Sprite[] listIconItem = new Sprite[0];

	public Sprite[] listIconPowerUpcard = new Sprite[0];

	public Sprite[] listIconBombStyle = new Sprite[0];

	public Sprite[] listIconBombFX = new Sprite[0];

	public Sprite[] listIconSkillCampaign = new Sprite[0];

	public Sprite[] listIconChest = new Sprite[0];

	public Sprite[] listIconChestEvent = new Sprite[0];

	public Sprite[] listIconGold = new Sprite[0];

	public Sprite[] listIconDiamond = new Sprite[0];

	public Sprite[] listAvatarPlayer = new Sprite[0];

	public Sprite[] listFlag = new Sprite[0];

	/// <summary>
	/// Flag and avatar id to the level that unlocks it.
	/// </summary>
	public Dictionary<int, int> flag = new Dictionary<int, int>();

	public Dictionary<int, int> avatar = new Dictionary<int, int>();

	/// <summary>
	/// Item id to its values (value1 is the effect the shop shows).
	/// </summary>
	public Dictionary<int, InfoItemServer> listInfoItemShop = new Dictionary<int, InfoItemServer>();

	public List<ShopHeroCard> listShopHeroCard = new List<ShopHeroCard>();

	public List<ShopPowerUpCard> listlistShopPowerUpCard = new List<ShopPowerUpCard>();

	public List<ShopSkinHero> listShopSkinHero = new List<ShopSkinHero>();

	public List<ShopChest> listShopChest = new List<ShopChest>();

	public List<ShopChestEvent> listShopChestEvent = new List<ShopChestEvent>();

	public List<ShopBombStyle> listShopBombStyle = new List<ShopBombStyle>();

	public List<ShopBombEffect> listShopBombEffect = new List<ShopBombEffect>();

	public List<ShopItem> listShopItem = new List<ShopItem>();

	public List<ShopCoin> listShopCoin = new List<ShopCoin>();

	public List<ChatData> chatData = new List<ChatData>();

	public List<FbUserInfo> fbUsers = new List<FbUserInfo>();

	public List<MEventData> mEvents = new List<MEventData>();

	public List<MapAds> roadMapAds = new List<MapAds>();

	public List<BaseInfoGift> listDailygift = new List<BaseInfoGift>();

	public DataInputGiftMiniGame inputGiftMiniGame;

	public PVPInbound pvpInfo;

	public PVPEndGameInbound pvpEndgame;

	public DataLinkDeviceReceiveCode dataLinkDevice = new DataLinkDeviceReceiveCode();

	public DataIAPOntime iapOntimeData = new DataIAPOntime();

	public DataFreeChestInbound freeChestData;

	/// <summary>
	/// The battle chests by the crowns they need (DataHandler sorts them).
	/// </summary>
	public List<DataWinChestInbound> winChestData = new List<DataWinChestInbound>();

	public FriendInbound friendInfo;

	/// <summary>
	/// The enemy tables, by enemy id.
	/// </summary>
	public Dictionary<int, EnemyBase> listEnemy = new Dictionary<int, EnemyBase>();

	/// <summary>
	/// The battle chest the player is filling: the first that needs at least the crowns of the player's chest.
	/// </summary>
	public DataWinChestInbound GetWinChestData()
	{
		int crowns = profile.chestWin.maxScore;
		return winChestData.FirstOrDefault(a => a.crown >= crowns) ?? winChestData.LastOrDefault();
	}

	/// <summary>
	/// Drops the session's data before a new login: its replies fill it again.
	/// </summary>
	public void Clear()
	{
		profile = new Profile();
		chatData = new List<ChatData>();
		mEvents = new List<MEventData>();
		roadMapAds = new List<MapAds>();
	}

	static Sprite Icon(Sprite[] list, int index)
	{
		return list != null && index >= 0 && index < list.Length ? list[index] : null;
	}

	public Sprite GetIconHero(int idSkin)
	{
		return Icon(listIconSkinHero, idSkin);
	}

	public Sprite GetIconHero(TypeHeroServer hero)
	{
		return Icon(listIconHero, ShopConfig.listIdTypeHero.IndexOf((int)hero));
	}

	// Avatar and flag ids start at 1 (the profile's ids; the change panels send list index + 1).
	public Sprite GetAvatar(int id)
	{
		return Icon(listAvatarPlayer, id - 1);
	}

	public Sprite GetFlag(int id)
	{
		return Icon(listFlag, id - 1);
	}

	public Sprite GetGold(int index)
	{
		return Icon(listIconGold, index);
	}

	public Sprite GetDiamond(int index)
	{
		return Icon(listIconDiamond, index);
	}

	public Sprite GetIconChest(int index)
	{
		return Icon(listIconChest, index);
	}

	public Sprite GetIconChestEvent(int index)
	{
		return Icon(listIconChestEvent, index);
	}

	public Sprite GetIconBombStyle(int index)
	{
		return Icon(listIconBombStyle, index);
	}

	public Sprite GetIconBombFX(int index)
	{
		return Icon(listIconBombFX, index);
	}

	/// <summary>
	/// The hero cards that the next star needs.
	/// </summary>
	public int GetHeroNextCard(int idHero, int star)
	{
		return profile.GetCardHeroUnlock(idHero, star);
	}

	/// <summary>
	/// One entry per item of each event rule, with the player's use of it (null when none). Either list may be
	/// null (its reply has not come yet).
	/// </summary>
	public void FillEventData(List<ALLATRO.App.Events.Event> events, List<EventPlayerData> playerDatas)
	{
		mEvents = new List<MEventData>();
		if (events == null)
		{
			return;
		}
		foreach (ALLATRO.App.Events.Event e in events)
		{
			foreach (EventData rule in e.Data)
			{
				foreach (int itemId in rule.ItemIds)
				{
					MEventData mEvent = new MEventData();
					mEvent.data = rule;
					mEvent.schedule = e.Schedule;
					mEvent.itemId = itemId;
					if (playerDatas != null)
					{
						mEvent.playerData = playerDatas.FirstOrDefault(p => p.EventId == e.Id && p.EventDataId == rule.Id && p.ItemId == itemId);
					}
					mEvents.Add(mEvent);
				}
			}
		}
	}

	/// <summary>
	/// The running events of a tab (0 sale-off, 1 quest).
	/// </summary>
	public List<MEventData> GetEventByMode(int mode)
	{
		return mEvents.Where(a => a.data.Mode == mode && !a.IsEnd()).ToList();
	}

	/// <summary>
	/// The running event on a shop product; diamond packs are looked up by GetEventDataByIAPId.
	/// </summary>
	public MEventData GetEventDataByItemId(int itemId)
	{
		return mEvents.FirstOrDefault(a => a.itemId == itemId && a.data.ItemType != (int)ShopGroup.DIAMOND && !a.IsEnd());
	}

	public MEventData GetEventDataByIAPId(int packId)
	{
		return mEvents.FirstOrDefault(a => a.itemId == packId && a.data.ItemType == (int)ShopGroup.DIAMOND && !a.IsEnd());
	}

	public bool IsHaveRoadMapAds(int level)
	{
		return roadMapAds != null && roadMapAds.Any(a => a.id == level);
	}

	public RewardServer GetRoadMapAdsReward(int level)
	{
		MapAds ads = roadMapAds == null ? null : roadMapAds.FirstOrDefault(a => a.id == level);
		return ads == null ? null : ads.reward;
	}
}
