/*
 * Downloads the game's startup data sets after login: GetData sends the locally stored version of
 * each set, and one receiver per message code handles the matching reply. Most receivers follow
 * one pattern: when the reply's new version differs from its old one, the new version is stored in
 * the profile and the payload is saved, otherwise the locally saved copy is loaded; then LoadScene
 * is called and a per-set success is reported. Eleven of these receivers increment countReceive,
 * and the eleventh reports the whole "TimeOut_Loading" timeout as succeeded. The chest-event and
 * game-config receivers do not count.
 */
using System.Linq;
using UnifiedNetwork;
using UnityEngine;

public class DataHandler : AbstractHandler
{
    /// <summary>
    /// Number of counted replies since the last GetData, which resets it to zero.
    /// </summary>
    public int countReceive;
    /// <summary>
    /// Matches the eleven receivers that increment countReceive; if the set of counting receivers
    /// changes without this value, overall success is reported too early or never.
    /// </summary>
    public int enoughData = 11;
    /// <summary>
    /// Realtime timestamp of the last GetData; receivers subtract it from the current time.
    /// </summary>
    float timeCheck;
    public DataHandler(Connector connector) : base(connector)
    {
        this.getDataOutbound = new GetDataOutbound();

        RegisterAllReceiver();
    }

    GetDataOutbound getDataOutbound { get; set; }
    public void RegisterAllReceiver()
    {
        // Each registration pairs a message code with the inbound instance that parses it and the
        // handler that consumes it; codes 41, 40, 43, 44, 45, 46, 47, 48, 49, 65 and 30 are the
        // counted loading replies.
        RegisterReceiver(41, new HeroDataInbound(), OnReceiveDataHero);
        RegisterReceiver(40, new ShopDataInbound(), OnReceiveDataShop);
        RegisterReceiver(23, new ChestEventInBound(), OnReceiveDataChestEvent);
        RegisterReceiver(43, new EnemyDataInbound(), OnReceiveDataEnemy);
        RegisterReceiver(45, new MiniGameDataGiftInbound(), OnReceiveDataMiniGift);
        RegisterReceiver(47, new ListDailyGiftInbound(), OnReceiveDataDailyGift);
        // Code 7 is also one of the codes GetData sends on; its reply only copies config values
        // and does not count toward enoughData.
        RegisterReceiver(7, new GameConfigInbound(), OnReceiveGameConfig);
        RegisterReceiver(65, new AchievementInbound(), OnReceiveAchievement);
        RegisterReceiver(46, new ExpRequimentLevelupInbound(), OnReceiveExpRiquimentLevelup);
        RegisterReceiver(44, new InfoItemInbound(), OnReceiveInfoItemShop);
        RegisterReceiver(48, new InfoWinChestInbound(), OnReceiveWinChestData);
        RegisterReceiver(49, new InfoFreeChestInbound(), OnReceiveFreeChestData);
        RegisterReceiver(30, new ListCampaignInbound(), OnReceiveCampaignData);
    }

    public void GetData()
    {
        timeCheck = 0;
        timeCheck = Time.realtimeSinceStartup;
        // Each version goes through int and then byte, so only the low eight bits are sent: a
        // stored version of 300 would go out as 44.
        getDataOutbound.bundleVersionHero = (byte)(int)ProfileManager.userProfile.bundleVersionHero;
        getDataOutbound.bundleVersionEnemy = (byte)(int)ProfileManager.userProfile.bundleVersionEnemy;
        getDataOutbound.bundleVersionShop = (byte)(int)ProfileManager.userProfile.bundleVersionShop;
        getDataOutbound.bundleLevelData = (byte)(int)ProfileManager.userProfile.bundleLevelData;
        getDataOutbound.bundleItemData = (byte)(int)ProfileManager.userProfile.bundleItemData;
        getDataOutbound.bundleSpinData = (byte)(int)ProfileManager.userProfile.bundleSpinData;
        getDataOutbound.bundleAchievementData = (byte)(int)ProfileManager.userProfile.bundleAchievementData;
        getDataOutbound.bundleDailyGiftData = (byte)(int)ProfileManager.userProfile.bundleDailyGiftData;
        getDataOutbound.versionFreeChest = (byte)(int)ProfileManager.userProfile.versionFreeChestData;
        getDataOutbound.versionWinChest = (byte)(int)ProfileManager.userProfile.versionWinChestData;
        getDataOutbound.versionCampaignData = (byte)(int)ProfileManager.userProfile.versionCampaignData;
        // The same version payload is sent under both codes 6 and 7.
        connector.Send(6, getDataOutbound);
        connector.Send(7, getDataOutbound);

        // Reset so each GetData counts toward enoughData from zero.
        countReceive = 0;
        // Counted receivers close this timeout once enoughData replies have arrived.
        TimeOutController.instance.StartCountTimeOut("TimeOut_Loading", "TimeOut_Loadding");
    }
    public void OnReceiveInfoItemShop(Inbound abstractInbound)
    {
        WaitingRequest.Instance.ClosePanel();
        InfoItemInbound infoItemInbound = (InfoItemInbound)abstractInbound;
        // Unlike most receivers, this one closes the waiting panel before handling the data; a
        // changed version is stored in bundleItemData and an equal one reloads the cached item
        // data.
        if (infoItemInbound.versionNew != infoItemInbound.versionOld)
        {
            // The stored version is what the next GetData sends for this set.
            ProfileManager.userProfile.bundleItemData.Set(infoItemInbound.versionNew);
            GameManager.instance.saveDataServer.SaveDataItemShop(infoItemInbound.data);
        }
        else
        {
            GameManager.instance.saveDataServer.LoadItemShop();
        }
        GameManager.instance.LoadScene();
        // Reports this set's own success under the shared loading timeout key.
        TimeOutController.instance.RequestGASuccessElement("TimeOut_Loading", "TimeOut_ShopItem_T");

        countReceive++;
        // Equality rather than >= means overall success is reported once, when exactly the
        // eleventh counted reply arrives; later replies push the counter past it without reporting
        // again.
        if (countReceive == enoughData)
        {
            TimeOutController.instance.RequestServerSuccess("TimeOut_Loading", "TimeOut_Loadding_sucess");
        }
    }
    public void OnReceiveDataHero(Inbound abstractInbound)
    {
        float currentTime = Time.realtimeSinceStartup - timeCheck;
        HeroDataInbound heroDataInbound = (HeroDataInbound)abstractInbound;
        // Hero, enemy and shop payloads are saved through GameManager directly, while their
        // unchanged case still loads through saveDataServer.
        if (heroDataInbound.versionNew != heroDataInbound.versionOld)
        {
            ProfileManager.userProfile.bundleVersionHero.Set(heroDataInbound.versionNew);
            GameManager.instance.SaveDataHero(heroDataInbound.data);
        }
        else
        {
            GameManager.instance.saveDataServer.LoadHero();
        }
        GameManager.instance.LoadScene();

        TimeOutController.instance.RequestGASuccessElement("TimeOut_Loading", "TimeOut_DataHero_sucess");

        countReceive++;
        if (countReceive == enoughData)
        {
            TimeOutController.instance.RequestServerSuccess("TimeOut_Loading", "TimeOut_Loadding_sucess");
        }
    }
    public void OnReceiveDataEnemy(Inbound abstractInbound)
    {
        float currentTime = Time.realtimeSinceStartup - timeCheck;
        EnemyDataInbound enemyDataInbound = (EnemyDataInbound)abstractInbound;
        if (enemyDataInbound.versionNew != enemyDataInbound.versionOld)
        {
            ProfileManager.userProfile.bundleVersionEnemy.Set(enemyDataInbound.versionNew);
            GameManager.instance.SaveDataEnemy(enemyDataInbound.data);
        }
        else
        {
            GameManager.instance.saveDataServer.LoadEnemy();
        }
        GameManager.instance.LoadScene();

        TimeOutController.instance.RequestGASuccessElement("TimeOut_Loading", "TimeOut_DataEnemy_sucess");

        countReceive++;
        if (countReceive == enoughData)
        {
            TimeOutController.instance.RequestServerSuccess("TimeOut_Loading", "TimeOut_Loadding_sucess");
        }
    }
    public void OnReceiveDataShop(Inbound abstractInbound)
    {
        float currentTime = Time.realtimeSinceStartup - timeCheck;
        ShopDataInbound shopDataInbound = (ShopDataInbound)abstractInbound;
        if (shopDataInbound.versionNew != shopDataInbound.versionOld)
        {
            ProfileManager.userProfile.bundleVersionShop.Set(shopDataInbound.versionNew);

            GameManager.instance.SaveDataShop(shopDataInbound.data);

        }
        else
        {
            GameManager.instance.saveDataServer.LoadShop();
        }
        // Runs after either branch, so InitSku follows the shop data update on both paths.
        InAppPurchaseController.instance.InitSku();
        GameManager.instance.LoadScene();

        TimeOutController.instance.RequestGASuccessElement("TimeOut_Loading", "TimeOut_DataShop_sucess");

        countReceive++;
        if (countReceive == enoughData)
        {
            TimeOutController.instance.RequestServerSuccess("TimeOut_Loading", "TimeOut_Loadding_sucess");
        }
        // Logs the product and SKU lists as JSON after the counter update.
        Debug.Log("Receive data Shop: " + Newtonsoft.Json.JsonConvert.SerializeObject(GameManager.instance.listProduct));
        Debug.Log("Receive data IAP: " + Newtonsoft.Json.JsonConvert.SerializeObject(InAppPurchaseController.instance.listSku));
    }

    public void OnReceiveDataMiniGift(Inbound abstractInbound)
    {
        float currentTime = Time.realtimeSinceStartup - timeCheck;
        MiniGameDataGiftInbound miniGameDataInbound = (MiniGameDataGiftInbound)abstractInbound;
        // Here LoadScene runs before the version check, unlike the item, hero, enemy and shop
        // receivers, where it follows it.
        GameManager.instance.LoadScene();
        if (miniGameDataInbound.versionNew != miniGameDataInbound.versionOld)
        {
            ProfileManager.userProfile.bundleSpinData.Set(miniGameDataInbound.versionNew);
            GameManager.instance.saveDataServer.SaveDataSpin(miniGameDataInbound.data);
        }
        else
        {
            GameManager.instance.saveDataServer.LoadSpin();
        }
        // Reported after the save or load, whichever branch ran.
        TimeOutController.instance.RequestGASuccessElement("TimeOut_Loading", "TimeOut_MiniGift_sucess");

        countReceive++;
        if (countReceive == enoughData)
        {
            TimeOutController.instance.RequestServerSuccess("TimeOut_Loading", "TimeOut_Loadding_sucess");
        }
    }
    public void OnReceiveDataDailyGift(Inbound abstractInbound)
    {
        float currentTime = Time.realtimeSinceStartup - timeCheck;
        ListDailyGiftInbound listDailyGiftInbound = (ListDailyGiftInbound)abstractInbound;
        if (listDailyGiftInbound.versionNew != listDailyGiftInbound.versionOld)
        {
            ProfileManager.userProfile.bundleDailyGiftData.Set(listDailyGiftInbound.versionNew);
            GameManager.instance.saveDataServer.SaveDataDailyGift(listDailyGiftInbound.data);
        }
        else
        {
            GameManager.instance.saveDataServer.LoadDailyGift();
        }
        // Closes the waiting panel once the daily-gift data is saved or loaded.
        WaitingRequest.Instance.ClosePanel();
        GameManager.instance.LoadScene();

        TimeOutController.instance.RequestGASuccessElement("TimeOut_Loading", "TimeOut_DailyGift_sucess");

        countReceive++;
        if (countReceive == enoughData)
        {
            TimeOutController.instance.RequestServerSuccess("TimeOut_Loading", "TimeOut_Loadding_sucess");
        }
    }
    public void OnReceiveAchievement(Inbound abstractInbound)
    {
        float currentTime = Time.realtimeSinceStartup - timeCheck;
        AchievementInbound achievementInbound = (AchievementInbound)abstractInbound;
        if (achievementInbound.versionNew != achievementInbound.versionOld)
        {
            ProfileManager.userProfile.bundleAchievementData.Set(achievementInbound.versionNew);
            GameManager.instance.saveDataServer.SaveDataAchievement(achievementInbound.data);

        }
        else
        {
            GameManager.instance.saveDataServer.LoadAchievement();

        }
        // Logs the achievement list as it stands after the save or load.
        Debug.Log("Achievement " + Newtonsoft.Json.JsonConvert.SerializeObject(GameManager.instance.listAchievement));
        WaitingRequest.Instance.ClosePanel();
        GameManager.instance.LoadScene();

        TimeOutController.instance.RequestGASuccessElement("TimeOut_Loading", "TimeOut_Achievement_sucess");

        countReceive++;
        if (countReceive == enoughData)
        {
            TimeOutController.instance.RequestServerSuccess("TimeOut_Loading", "TimeOut_Loadding_sucess");
        }
    }

    public void OnReceiveExpRiquimentLevelup(Inbound abstractInbound)
    {
        float currentTime = Time.realtimeSinceStartup - timeCheck;
        ExpRequimentLevelupInbound expRequimentLevelupInbound = (ExpRequimentLevelupInbound)abstractInbound;
        // As with the mini-game gift, LoadScene is called before the level data is saved or
        // loaded.
        GameManager.instance.LoadScene();
        if (expRequimentLevelupInbound.versionNew != expRequimentLevelupInbound.versionOld)
        {
            ProfileManager.userProfile.bundleLevelData.Set(expRequimentLevelupInbound.versionNew);
            GameManager.instance.saveDataServer.SaveDataLevel(expRequimentLevelupInbound.data);
        }
        else
        {
            GameManager.instance.saveDataServer.LoadDataLevel();
        }

        TimeOutController.instance.RequestGASuccessElement("TimeOut_Loading", "TimeOut_ExRiquimentLevelUp_sucess");

        countReceive++;
        if (countReceive == enoughData)
        {
            TimeOutController.instance.RequestServerSuccess("TimeOut_Loading", "TimeOut_Loadding_sucess");
        }
    }

    #region chest Event
    /// <summary>
    /// Casts the reply and logs the shop chest-event list; it stores nothing, calls no LoadScene
    /// and does not count toward enoughData.
    /// </summary>
    public void OnReceiveDataChestEvent(Inbound abstractInbound)
    {
        float currentTime = Time.realtimeSinceStartup - timeCheck;
        ChestEventInBound chestEventInBound = (ChestEventInBound)abstractInbound;
        Debug.Log("asdddddddddddddddddddddddddddddddddddddddddddd" + Newtonsoft.Json.JsonConvert.SerializeObject(GameManager.instance.data.listShopChestEvent));
    }
    #endregion

    /// <summary>
    /// Copies maxFriend, unlockPvpLevel, both leaderboard ids and surrenderMmr into GameManager,
    /// with no version check, no save and no counting.
    /// </summary>
    public void OnReceiveGameConfig(Inbound abstractInbound)
    {
        GameConfigInbound result = (GameConfigInbound)abstractInbound;
        GameManager.instance.maxFriend = result.maxFriend;
        GameManager.instance.unlockPvpLevel = result.unlockPvpLevel;
        GameManager.instance.campaignLeaderboardId = result.campaignLeaderboardId;
        GameManager.instance.mmrLeaderboardId = result.mmrLeaderboardId;
        GameManager.instance.surrenderMmr = result.surrenderMmr;
    }

    #region Free chest
    public void OnReceiveFreeChestData(Inbound abstractInbound)
    {
        InfoFreeChestInbound infoFreeChestInbound = (InfoFreeChestInbound)abstractInbound;
        // The free-chest version is stored in versionFreeChestData, which GetData sends as
        // versionFreeChest.
        if (infoFreeChestInbound.versionNew != infoFreeChestInbound.versionOld)
        {
            ProfileManager.userProfile.versionFreeChestData.Set(infoFreeChestInbound.versionNew);
            GameManager.instance.saveDataServer.SaveDataFreeChest(infoFreeChestInbound.data);
        }
        else
        {
            GameManager.instance.saveDataServer.LoadFreeChest();
        }
        WaitingRequest.Instance.ClosePanel();
        GameManager.instance.LoadScene();

        TimeOutController.instance.RequestGASuccessElement("TimeOut_Loading", "TimeOut_FreeChest_sucess");

        countReceive++;
        if (countReceive == enoughData)
        {
            TimeOutController.instance.RequestServerSuccess("TimeOut_Loading", "TimeOut_Loadding_sucess");
        }
    }
    #endregion

    #region win chest
    public void OnReceiveWinChestData(Inbound abstractInbound)
    {
        InfoWinChestInbound infoWinChestInbound = (InfoWinChestInbound)abstractInbound;
        if (infoWinChestInbound.versionNew != infoWinChestInbound.versionOld)
        {
            ProfileManager.userProfile.versionWinChestData.Set(infoWinChestInbound.versionNew);
            GameManager.instance.saveDataServer.SaveDataWinChest(infoWinChestInbound.data);

        }
        else
        {
            GameManager.instance.saveDataServer.LoadWinChest();

        }
        // Sorts after either branch, so the list GameManager holds is in ascending crown order
        // whichever path ran; OrderBy builds a new list, and equal crowns keep their previous
        // order.
        GameManager.instance.data.winChestData = GameManager.instance.data.winChestData.OrderBy(a => a.crown).ToList();
        WaitingRequest.Instance.ClosePanel();
        GameManager.instance.LoadScene();

        TimeOutController.instance.RequestGASuccessElement("TimeOut_Loading", "TimeOut_WinChest_sucess");

        countReceive++;
        if (countReceive == enoughData)
        {
            TimeOutController.instance.RequestServerSuccess("TimeOut_Loading", "TimeOut_Loadding_sucess");
        }
    }
    #endregion

    #region Campaign
    public void OnReceiveCampaignData(Inbound abstractInbound)
    {
        ListCampaignInbound campaignInbound = (ListCampaignInbound)abstractInbound;
        // Campaign data arrives under code 30, the same code CampaignHandler sends its level
        // request on; its version is stored in versionCampaignData.
        if (campaignInbound.versionNew != campaignInbound.versionOld)
        {
            ProfileManager.userProfile.versionCampaignData.Set(campaignInbound.versionNew);
            // The payload is saved only when versions differ; otherwise LoadCampaignData restores
            // the cached set.
            GameManager.instance.saveDataServer.SaveDataCampaign(campaignInbound.data);
        }
        else
        {
            GameManager.instance.saveDataServer.LoadCampaignData();
        }
        WaitingRequest.Instance.ClosePanel();
        GameManager.instance.LoadScene();
        TimeOutController.instance.RequestGASuccessElement("TimeOut_Loading", "TimeOut_WinChest_sucess");

        countReceive++;
        // One of the eleven counted replies.
        if (countReceive == enoughData)
        {
            TimeOutController.instance.RequestServerSuccess("TimeOut_Loading", "TimeOut_Loadding_sucess");
        }
    }
    #endregion
}
