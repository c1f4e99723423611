/*
 * Connects the game client to its server: request methods fill reused outbound objects and send
 * them through the inherited connector under numeric codes, and RegisterAllReceiver maps each
 * reply code to an inbound parser and a handler. A typical request shows the WaitingRequest panel
 * and starts a TimeOutController count. The matching handler casts the inbound, updates
 * GameManager data or calls a callback on gameConnector, closes the panel, and reports success to
 * TimeOutController. Mail, event and chat results come through listeners registered with the
 * gameConnector managers rather than through codes. Handlers read state that requests left in
 * shared fields, such as sellProductOutbound after a share.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnifiedNetwork;
using System.Linq;
using ALLATRO.App.Events;
using ALLATRO.App.Mail;
using  ALLATRO.App.ChangeName;
using UnityEngine.SceneManagement;

/// <summary>
/// Summary request server
/// </summary>
public class RequestServer : AbstractHandler
{
	/// <summary>
	/// The constructor creates these outbound objects once, and every request reuses them. Each
	/// request method overwrites only the fields it needs, so any field a later call leaves alone
	/// keeps the value from an earlier call.
	/// </summary>
	BuyProductOutbound buyProductOutbound;
	SellProductOutbound sellProductOutbound;
	RegisterDefaultOutbound registerDefaultOutbound;
	UpgradeHeroOutbound upgradeHeroOutbound;
	/// <summary>
	/// Carries mask, flag, avatar and name for code 15. UpdateProfile rewrites avatar and name on
	/// every call, whatever mask it sets.
	/// </summary>
	UpdateProfile updateProfile;
	LinkDeviceSendCodeOutbound linkDeviceSendCodeOutbound;

	public RequestServer(Connector connector)
		: base(connector)
	{
		// Receivers and listeners are registered first. GameManager.instance.gameConnector and its
		// mail, event and chat managers must already exist when a RequestServer is constructed.
		RegisterAllReceiver();

		buyProductOutbound = new BuyProductOutbound();
		sellProductOutbound = new SellProductOutbound();
		registerDefaultOutbound = new RegisterDefaultOutbound();
		upgradeHeroOutbound = new UpgradeHeroOutbound();
		updateProfile = new UpdateProfile();
		linkDeviceSendCodeOutbound = new LinkDeviceSendCodeOutbound();
	}

	#region REGISTER ALL RECEIVER
	/// <summary>
	/// Pairs each numeric code with an inbound object that parses the reply and a handler that
	/// consumes it. Several codes use ResponseReturnCodeInbound, each with its own instance. Codes
	/// 13 and 31 both parse as DailyGiftInbound but go to different handlers. Code 0 goes to
	/// OnReceiveDisconnect.
	/// </summary>
	public void RegisterAllReceiver()
	{

		RegisterReceiver(20, new BuyProductInbound(), OnReceiveDataBuyProduct);
		RegisterReceiver(21, new SellProductInbound(), OnReceiveDataSellProduct);
		RegisterReceiver(13, new DailyGiftInbound(), OnReceiveDataDailyGiftToDay);
		RegisterReceiver(60, new DailyMissionInbound(), OnReceiveDailymission);
		RegisterReceiver(61, new RewardDailyMissionInbound(), OnReceiveRewardDailymission);
		RegisterReceiver(66, new RewardAchievementInbound(), OnReceiveRewardAchievement);
		RegisterReceiver(10, new ResponseReturnCodeInbound(), OnReceiveUpgradeStarHero);
		RegisterReceiver(11, new ResponseReturnCodeInbound(), OnReceiveUpgradeLevelHero);
		RegisterReceiver(12, new ResponseReturnCodeInbound(), OnReceiveCombinePowerUpCard);
		RegisterReceiver(24, new OpenChessInbound(), OnReceiveOpenChess);
		RegisterReceiver(15, new ResponseReturnCodeInbound(), OnReceiveUpdateProfile);
		RegisterReceiver(31, new DailyGiftInbound(), OnReceiveCampainComplete);
		RegisterReceiver(100, new PVEInbound(), OnReceiveInfoPVE);
		RegisterReceiver(19, new IAPOnTimeInbound(), OnReceiveIAPOntime);
		RegisterReceiver(26, new IAPOnTimeBuyInbound(), OnReceiveBuyIapOntime);
		RegisterReceiver(2, new HandshakeInbound(), OnReceiveHandShake);
		RegisterReceiver(9, new ReconnectInbound(), OnReceiveReconnect);
		RegisterReceiver(64, new ResponseReturnCodeInbound(), OnReceiveShareFacebook);
		RegisterReceiver(110, new PVECompleteInbound(), OnReceivePVEComplete);
		RegisterReceiver(33, new ResponseReturnCodeInbound(), OnReceiveRevive);
		RegisterReceiver(22, new IAPInbound(), OnReceiveIAP);
		RegisterReceiver(17, new LinkDeviceReceiveCodeInbound(), OnReceiveGetLinkDeviceCode);
		RegisterReceiver(18, new ResponseReturnCodeInbound(), OnReceiveSwapDeveice);
        RegisterReceiver(35, new OpenChestFreeInbound(), OnOpenChestFree);
		RegisterReceiver(37, new OpenChestWinInbound(), OnOpenChestWin);
		RegisterReceiver(36, new ViewAdsChestFreeInbound(), OnViewAdsChestFree);
        RegisterReceiver(38, new RoadMapAdsRewardInboud(), OnReceiveRewardAdsCampaign);

        // OnGetMails takes the mail list and OnNewMailNotification takes a push notice. The mail
        // manager calls both, not a code registered here.
        GameManager.instance.gameConnector.mailManager.RegisterGetMailListener(OnGetMails, OnNewMailNotification);
		RegisterReceiver(75, new ResponseReturnCodeInbound(), OnReceiveRoadMapGift);
		RegisterReceiver(76, new RoadMapAdsDataInbound(), OnGetListRoadMapAds);
		// The reply code stored by OnReceiveDisconnect lands in gameConnector.statusDisconnect for
		// other code to inspect.
		RegisterReceiver(0, new ResponseReturnCodeInbound(), OnReceiveDisconnect);
	

		// OnReceiveDataEvent receives the event list and OnReceivePlayerDataEvent the player's
		// event progress. Each handler merges its list with the other list the event manager
		// already holds.
		GameManager.instance.gameConnector.eventManager.RegisterListener(OnReceiveDataEvent, OnReceivePlayerDataEvent);

		// OnSendMessageFail gets the id of a failed send, and OnNewMessage gets each incoming chat
		// line.
		GameManager.instance.gameConnector.chatManager.RegisterListener(OnSendMessageFail, OnNewMessage);
	}
	#endregion

	#region REQUEST DATA TO SERVER
	/// <summary>
	/// Request to server value zone
	/// </summary>
	/// <param name="zone">Zone.</param>
	public void RequestZone(int zone)
	{
		// The zone is cast to byte, so only 0 to 255 arrive unchanged; 300, for example, is sent
		// as 44. This request starts no waiting panel and no timeout.
		connector.Send(80, (byte)zone);
	}

	public void RequestIAP(IAPOutbound outbound)
	{
		// Shows the waiting panel, which OnReceiveIAP closes whatever the return code. No timeout
		// count is started here.
		WaitingRequest.Instance.ShowWaitingRequest();
		connector.Send(22,outbound);
	}

	/// <summary>
	/// Request the revive.
	/// </summary>
	/// <param name="numRevive">Number revive.</param>
	public void RequestRevive(double numRevive)
	{
		// The count is raised before sending, so a caller passing 2 sends 3, and the double is
		// truncated to a byte. OnReceiveRevive charges the diamonds on a zero return code.
		numRevive++;
		connector.Send(33, (byte)(numRevive));
	}

	public void RequestPVEComplete(PVECompleteOutbound pveComplete)
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		connector.Send(110, pveComplete);
		// The waiting panel is shown before sending, and OnReceivePVEComplete closes it first
		// thing when the reply arrives.
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_Login");
	}

	public void RequestShareFacebook(int idMethod = 1, int quantity = 0)
	{
		// sellProductOutbound serves as the payload, with productId holding the share method and
		// quantity the count. OnReceiveShareFacebook reads these same two fields to pick which
		// mission and statistic to update. It therefore sees whatever RequestShareFacebook or
		// SellProduct wrote last.
		sellProductOutbound.productId = (byte)idMethod;
		sellProductOutbound.quantity = (byte)quantity;
		connector.Send(64, sellProductOutbound);
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_RequestShareFacebook");
	}

	/// <summary>
	/// Handshake the distance all client and server define version client.
	/// </summary>
	public void HandShake()
	{
		HandShakeOutbound handShakeOutbound = new HandShakeOutbound();
		// The reply arrives on code 2 in OnReceiveHandShake, which starts login when the code is
		// 0.
		connector.Send(2, handShakeOutbound);
		Helper.ShowDebugColor("Request Hand Shake");
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_HandShake");
	}

	/// <summary>
	/// Function request reconnect.
	/// </summary>
	public void Reconnect()
	{
		ReconnectOutbound reconnectOutbound = new ReconnectOutbound();
		Debug.Log("reconnect");
		// The reply on code 9 goes to OnReceiveReconnect, which branches on the current game mode.
		connector.Send(9, reconnectOutbound);
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_Reconnect");
	}

	/// <summary>
	/// Request OP_Code for ping.
	/// </summary>
	public void Ping()
	{
		// Sends the bare code with no payload, no waiting panel and no timeout count.
		connector.Send(1);
	}

	/// <summary>
	/// Get the data buy product.
	/// </summary>
	/// <param name="id">id</param>
	/// <param name="typeMoney">Type money.</param>
	public void GetDataBuyProduct(int id, int typeMoney)
	{
		// Follows the usual order: show the panel, fill the reused outbound, send, then start a
		// count. Its second name matches TimeOut_GetDataBuyProduct_sucess, which
		// OnReceiveDataBuyProduct reports.
		WaitingRequest.Instance.ShowWaitingRequest();
		// Both values are cast to byte, so ids above 255 wrap; 256 becomes 0.
		buyProductOutbound.productId = (byte)id;
		buyProductOutbound.typeMoney = (byte)typeMoney;
		connector.Send(20, buyProductOutbound);
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_GetDataBuyProduct");
	}

	/// <summary>
	/// Get the data sell product.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="quantity">Quantity.</param>
	public void SellProduct(int id, int quantity)
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		// Writing these fields also changes what OnReceiveShareFacebook reads if a share reply is
		// still pending.
		sellProductOutbound.productId = (byte)id;
		sellProductOutbound.quantity = (byte)quantity;
		connector.Send(21, sellProductOutbound);
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_SellProduct");
	}

	/// <summary>
	/// Register the default.
	/// </summary>
	/// <param name="gender">Gender.</param>
	/// <param name="element">Element.</param>
	/// <param name="name">Name.</param>
	public void RegisterDefault(int gender, int element, string name)
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		// Gender and element are cast to byte, and the name is sent as given.
		registerDefaultOutbound.gender = (byte)gender;
		registerDefaultOutbound.element = (byte)element;
		registerDefaultOutbound.name = name;
		connector.Send(14, registerDefaultOutbound);
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_RegisterDefault");
	}

	/// <summary>
	/// Upgrades the level hero.
	/// </summary>
	/// <param name="idHero">Identifier hero.</param>
	public void UpgradeLevelHero(int idHero)
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		// upgradeHeroOutbound acts as a one-byte id payload for codes 10, 11, 12, 24, 38, 61, 66
		// and 75. Only the meaning of idHero changes between them.
		upgradeHeroOutbound.idHero = (byte)idHero;
		connector.Send(11, upgradeHeroOutbound);
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_UpgradeLevelHero");
	}

	/// <summary>
	/// Upgrades the star hero.
	/// </summary>
	/// <param name="idHero">Identifier hero.</param>
	public void UpgradeStarHero(int idHero)
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		upgradeHeroOutbound.idHero = (byte)idHero;
		// Uses the same payload as UpgradeLevelHero; only the code differs, 10 instead of 11.
		connector.Send(10, upgradeHeroOutbound);
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_UpgradeStarHero");
	}

	/// <summary>
	/// Compines the power up card.
	/// </summary>
	/// <param name="idCard">Identifier card.</param>
	public void CompinePowerUpCard(int idCard)
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		// Here idHero carries the card id. The reply on code 12 passes only its return code to
		// callbackCombinePowerUpCard.
		upgradeHeroOutbound.idHero = (byte)idCard;
		connector.Send(12, upgradeHeroOutbound);
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_CompinePowerUpCard");
	}

	/// <summary>
	/// Daily to get reward
	/// </summary>
	public void DailyGiftToDay()
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		// Sends the bare code. OnReceiveDataDailyGiftToDay parses the reply as a DailyGiftInbound.
		connector.Send(13);
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_DailyGiftToDay");
	}

	/// <summary>
	/// Campaigns the complete.
	/// </summary>
	/// <param name="outbound">Outbound.</param>
	public void CampaignComplete(CampaignCompleteOutbound outbound)
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		// The caller builds and owns this outbound, and it is sent as passed.
		connector.Send(31, outbound);
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_CampaignComplete");
	}

	/// <summary>
	/// Rewards the daily mission to day.
	/// </summary>
	public void RewardDailyMission(int id)
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		// The mission id travels in idHero. OnReceiveRewardDailymission passes the parsed reply to
		// callBackRewardMission when it is set.
		upgradeHeroOutbound.idHero = (byte)id;
		connector.Send(61, upgradeHeroOutbound);
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_RewardDailyMission");
	}

	/// <summary>
	/// Rewards the achievement.
	/// </summary>
	/// <param name="achievementID">Identifier.</param>
	public void RewardAchievement(int achievementID)
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		upgradeHeroOutbound.idHero = (byte)achievementID;
		connector.Send(66, upgradeHeroOutbound);
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_RewardAchievement");
	}

	/// <summary>
	/// Opens the chest.
	/// </summary>
	/// <param name="idChess">Identifier chess.</param>
	public void OpenChess(int idChess)
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		// The chest id travels in idHero, and the reply on code 24 parses as OpenChessInbound.
		upgradeHeroOutbound.idHero = (byte)idChess;
		connector.Send(24, upgradeHeroOutbound);
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_OpenChess");
	}

	/// <summary>
	/// Updates the user profile.
	/// </summary>
	/// <param name="mask">typeupdate.</param>
	/// <param name="idFlag">Identifier flag.</param>
	/// <param name="idAvatar">Identifier avatar.</param>
	/// <param name="name">Name.</param>
	public void UpdateProfile(TypeUpdateProfile mask, int idFlag, int idAvatar, string name)
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		// Each case sets one bit in mask: FLAG 0x1, AVATAR 0x2, NAME 0x4. ALL is 0x7, which is 1 |
		// 2 | 4, so it covers all three bits.
		switch (mask)
		{
			case TypeUpdateProfile.FLAG:
				updateProfile.mask = 0x1;
				updateProfile.flag = (byte)idFlag;
				break;
			case TypeUpdateProfile.AVATAR:
				updateProfile.mask = 0x2;
				updateProfile.flag = (byte)idAvatar;
				break;
			case TypeUpdateProfile.NAME:
				updateProfile.mask = 0x4;
				updateProfile.name = name;
				break;
			case TypeUpdateProfile.ALL:
				updateProfile.mask = 0x7;
				updateProfile.flag = (byte)idFlag;
				updateProfile.flag = (byte)idAvatar;
				updateProfile.name = name;
				break;

		}

		// These two writes run after every case, so the avatar id and name are sent whatever mask
		// the switch chose.
		updateProfile.avatar = (byte)idAvatar;
		updateProfile.name = name;

		connector.Send(15, updateProfile);
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_UpdateProfile");
	}

	/// <summary>
	/// Requests the PVE info.
	/// </summary>
	/// <param name="outbound">Outbound.</param>
	public void PVE(PVEOutbound outbound)
	{
		// No waiting panel is shown. OnReceiveInfoPVE loads the PVPLoading scene when the reply
		// arrives.
		connector.Send(100, outbound);
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_PVE");
	}

	public void RequestGetLinkDeviceCode()
	{
		// Sends the bare code. OnReceiveGetLinkDeviceCode closes the waiting panel and passes the
		// returned link data to callBackGetLinkdeviceCode.
		connector.Send(17);
	}

	public void RequestLinkDeviceSendCode(string strCode)
	{
		linkDeviceSendCodeOutbound.strCode = strCode;
		// The reply on code 18 is a plain return code, handled by OnReceiveSwapDeveice.
		connector.Send(18, linkDeviceSendCodeOutbound);
	}

	/// <summary>
	/// Mo ruong mien phi
	/// </summary>
	public void OpenChestFree() 
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		// Sends the bare code. OnOpenChestFree reports success under the same timeout name, with
		// no _sucess suffix.
		connector.Send(35);
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_OpenChestFree");
	}

	/// <summary>
	/// Xem quang cao nhan mua ruong mien phi
	/// </summary>
	public void ViewAdsChestFree()
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		// OnViewAdsChestFree handles the reply and reports the same timeout name without a suffix.
		connector.Send(36);
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_ViewAdsChestFree");
	}

	public void OpenChestWin() 
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		// OnOpenChestWin handles the reply and reports the same timeout name without a suffix.
		connector.Send(37);
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_OpenChestWin");
	}

	public void GetDataRoadMapAds()
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		// OnGetListRoadMapAds replaces GameManager.instance.data.roadMapAds with the returned
		// list.
		connector.Send(76);
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_GetDataRoadMapAds");
	}

	public void GetRewardRoadMapAds(int level)
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		// The level travels in idHero and is cast to byte. OnReceiveRoadMapGift passes back only
		// the return code.
		upgradeHeroOutbound.idHero = (byte)level;
		connector.Send(75, upgradeHeroOutbound);
		TimeOutController.instance.StartCountTimeOut("TimeOut_EvenInGame", "TimeOut_GetRewardRoadMapAds");
	}

	public void GetRewardAdsCampaign()
	{
		WaitingRequest.Instance.ShowWaitingRequest();
		// Asks for the level after levelCamp; levelCamp 4 sends 5. No timeout count is started,
		// and OnReceiveRewardAdsCampaign closes the panel.
		upgradeHeroOutbound.idHero = (byte)(GameManager.instance.levelCamp+1);
		connector.Send(38, upgradeHeroOutbound);
	}

	#endregion

	#region RECEIVE DATA TO SERVER

	public void OnReceiveRewardAdsCampaign(Inbound abstractInbound)
	{
		RoadMapAdsRewardInboud data = (RoadMapAdsRewardInboud)abstractInbound;
		// Called without a null check, so callbackGetRewardAdsCampaign must be set before a code
		// 38 reply arrives.
		GameManager.instance.gameConnector.callbackGetRewardAdsCampaign(data);
		WaitingRequest.Instance.ClosePanel();
	}
	/// <summary>
	/// Receive reply wheather about need save.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	void OnReceiveRevive(Inbound abstractInbound)
	{
		ResponseReturnCodeInbound data = (ResponseReturnCodeInbound)abstractInbound;
		// The pending flag is cleared for any return code, so another revive request can follow a
		// failed one.
		MainManage.instance.campaignSceneManager.isRequestRevive = false;
		if (data.returnCode == 0)
		{
			GAManager.TrackEvent("Cate_Save_Me", "Save_me_diamonds_success");
			// The cost doubles with each revive: a requirement of 10 with numberRevive 2 costs 10
			// × 2² = 40 diamonds.
			GameManager.instance.data.profile.diamond -= (GameManager.instance.diamondRiquirement * (int)Math.Pow(2, MainManage.instance.campaignSceneManager.numberRevive));
			// The counter goes up after the charge, so the next revive in this run costs twice as
			// much.
			MainManage.instance.campaignSceneManager.numberRevive++;

			MainManage.instance.campaignSceneManager.Revive();
		}
	}

	/// <summary>
	/// Receives the campain complete.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	void OnReceiveCampainComplete(Inbound abstractInbound)
	{
		DailyGiftInbound data = (DailyGiftInbound)abstractInbound;
		// Reply-time callbacks with a null check are optional. Those without one must be assigned
		// before their reply arrives.
		if (GameManager.instance.gameConnector.callbackCampaignComplete != null)
			GameManager.instance.gameConnector.callbackCampaignComplete(data);

		WaitingRequest.Instance.ClosePanel();
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_CampaignComplete_sucess");

	}

	/// <summary>
	/// Receive package data from server on buy product 
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	void OnReceiveDataBuyProduct(Inbound abstractInbound)
	{
		BuyProductInbound data = (BuyProductInbound)abstractInbound;
		// BuyProduct gets the reply whatever its return code. Mission 10 advances by one only when
		// the code is 0.
		GameManager.instance.gameConnector.BuyProduct(data);
		if (data.returnCode == 0)
		{
			GameManager.instance.data.profile.UpdateMission(10, 1);
		}
		WaitingRequest.Instance.ClosePanel();
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame","TimeOut_GetDataBuyProduct_sucess");
	}

	/// <summary>
	/// Receive package data from server on sell product.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	void OnReceiveDataSellProduct(Inbound abstractInbound)
	{
		SellProductInbound data = (SellProductInbound)abstractInbound;
		// The sale result goes straight to gameConnector.SellProduct, which reads the return code
		// itself.
		GameManager.instance.gameConnector.SellProduct(data);
		WaitingRequest.Instance.ClosePanel();
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_SellProduct_sucess");
	}

	/// <summary>
	/// Receive package data from server on daily to day.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnReceiveDataDailyGiftToDay(Inbound abstractInbound)
	{
		DailyGiftInbound data = (DailyGiftInbound)abstractInbound;
		// callBackRecieveDailyGift is called without a null check, so it must be set before a code
		// 13 reply arrives.
		GameManager.instance.gameConnector.callBackRecieveDailyGift(data);
		WaitingRequest.Instance.ClosePanel();
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_DailyGiftToDay_sucess");
	}

	/// <summary>
	/// Receive package data from server on register default.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnReceiveDataRegisterDefault(Inbound abstractInbound)
	{
		WaitingRequest.Instance.ClosePanel();
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_RegisterDefault_sucess");
	}

	/// <summary>
	/// Receive package data from server on dailymission .
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnReceiveDailymission(Inbound abstractInbound)
	{
		DailyMissionInbound data = (DailyMissionInbound)abstractInbound;
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_DailyMission_sucess");
	}

	/// <summary>
	/// Receive package data from server on reward achievement .
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnReceiveRewardAchievement(Inbound abstractInbound)
	{
		// The panel closes before the callback runs, so a callback that opens its own UI is not
		// covered by the waiting panel.
		WaitingRequest.Instance.ClosePanel();
		RewardAchievementInbound data = (RewardAchievementInbound)abstractInbound;
		if (GameManager.instance.gameConnector.callBackRewardAchievement != null)
		{
			GameManager.instance.gameConnector.callBackRewardAchievement(data);
		}
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_RewardAchievement_sucess");
	}

	/// <summary>
	/// Receive package data from server on reward daily mission .
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnReceiveRewardDailymission(Inbound abstractInbound)
	{
		WaitingRequest.Instance.ClosePanel();
		RewardDailyMissionInbound data = (RewardDailyMissionInbound)abstractInbound;
		if (GameManager.instance.gameConnector.callBackRewardMission != null)
		{
			GameManager.instance.gameConnector.callBackRewardMission(data);
		}
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_RewardDailyMission_sucess");
	}

	/// <summary>
	/// Receive package data from server on update level hero.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnReceiveUpgradeLevelHero(Inbound abstractInbound)
	{
		ResponseReturnCodeInbound data = (ResponseReturnCodeInbound)abstractInbound;
		if (GameManager.instance.gameConnector.callbackUpgradeLevelHero != null)
		{
			// The callback receives only the return code, not the full inbound.
			GameManager.instance.gameConnector.callbackUpgradeLevelHero(data.returnCode);
		}
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_UpgradeLevelHero_sucess");
	}

	/// <summary>
	/// Receive package data from server on update star hero.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnReceiveUpgradeStarHero(Inbound abstractInbound)
	{
		ResponseReturnCodeInbound data = (ResponseReturnCodeInbound)abstractInbound;
		if (GameManager.instance.gameConnector.callbackUpgradeStarHero != null)
		{
			GameManager.instance.gameConnector.callbackUpgradeStarHero(data.returnCode);
		}
		WaitingRequest.Instance.ClosePanel();
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame","TimeOut_UpgradeStarHero_sucess");
	}

	/// <summary>
	/// Receives the compine power up card.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnReceiveCombinePowerUpCard(Inbound abstractInbound)
	{
		ResponseReturnCodeInbound data = (ResponseReturnCodeInbound)abstractInbound;
		if (GameManager.instance.gameConnector.callbackCombinePowerUpCard != null)
		{
			GameManager.instance.gameConnector.callbackCombinePowerUpCard(data.returnCode);
		}
		WaitingRequest.Instance.ClosePanel();
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_CompinePowerUpCard_sucess");
	}

	/// <summary>
	/// Receive package data from server on update profile.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnReceiveUpdateProfile(Inbound abstractInbound)
	{
		ResponseReturnCodeInbound data = (ResponseReturnCodeInbound)abstractInbound;
		if (GameManager.instance.gameConnector.callbackUpdateProfile != null)
		{
			GameManager.instance.gameConnector.callbackUpdateProfile(data.returnCode);
		}
		WaitingRequest.Instance.ClosePanel();
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_UpdateProfile_sucess");
	}

	/// <summary>
	/// Receive package data from server on open chest.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnReceiveOpenChess(Inbound abstractInbound)
	{
		OpenChessInbound data = (OpenChessInbound)abstractInbound;
		if (GameManager.instance.gameConnector.callbackOpenchess != null)
		{
			GameManager.instance.gameConnector.callbackOpenchess(data);
		}
		WaitingRequest.Instance.ClosePanel();
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_OpenChess_sucess");
	}

	/// <summary>
	/// Receive package data from server on get PVE Info.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnReceiveInfoPVE(Inbound abstractInbound)
	{
		PVEInbound data = (PVEInbound)abstractInbound;
		//nhan data
		GameManager.instance.infoPVE = new PVEInbound();
		// The reply is stored as infoPVE and the mode is set to PVE before the loading scene
		// starts, so the scene can read both.
		GameManager.instance.infoPVE = data;
		GameManager.instance.type_Mode = TYPE_MODE.PVE;
		SceneManager.LoadScene("PVPLoading");
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_PVE_sucess");
	}

	/// <summary>
	/// Receive package data from server on hand shake.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnReceiveHandShake(Inbound abstractInbound)
	{
		HandshakeInbound data = (HandshakeInbound)abstractInbound;
		// A code of 0 accepts this client, and login starts at once with empty strings around the
		// stored device id.
		if (data.code == 0)
		{
			GameConnector gameConnector = GameManager.instance.gameConnector;
			Helper.ShowDebugColor("Hand Shake Success", "Request Login.");
			gameConnector.RequestLoginServer(string.Empty, gameConnector.idDevice, string.Empty);
		}
		else
		{
            // Any nonzero code shows an update prompt. Confirming opens the store page and then
            // kills the app's process.
            DialogBehaviour.Instance.ShowDialog("SYSTEM", "Please update new version!", () =>
            {
                Application.OpenURL("market://details?id=com.example.app");
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            });
            WaitingRequest.Instance.ClosePanel();
        }
        // Success is reported in both branches, so the handshake count ends even when the version
        // is refused.
        TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_HandShake_sucess");
	}

	/// <summary>
	/// the data from server on reconnect.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnReceiveReconnect(Inbound abstractInbound)
	{
		ReconnectInbound data = (ReconnectInbound)abstractInbound;
		// On success the action depends on the mode. In PVP the client sends the bare code 126
		// only when the server says it has not rejoined the room.
		if (data.code == 0)
		{
			WaitingRequest.Instance.ClosePanel();
			if (GameManager.instance.type_Mode == TYPE_MODE.PVP)
			{
				if (!data.isJoinedRoom)
				{
					connector.Send(126);
				}
			}
			else if (MainManage.instance != null)
			{
				if (MainManage.instance.campaignSceneManager != null)
				{
					MainManage.instance.campaignSceneManager.isRequestRevive = false;
				}
				if (MainManage.instance.isDraw || MainManage.instance.isLose || MainManage.instance.isWin)
				{
					MainManage.instance.Reconnect();

					if (GameManager.instance.type_Mode == TYPE_MODE.PVE)
					{
					MainManage.instance.pveSceneManager.uiScenePVE.imgDisconnect.gameObject.SetActive(false);
					}
				}
				else if (GameManager.instance.type_Mode == TYPE_MODE.PVE)
				{
					MainManage.instance.pveSceneManager.Reconnect();
				}
			}
		}
		else
		{
			// A failed reconnect marks data as not loaded and restarts the gameConnector
			// reconnect. numFileDataLoaded goes back to 0, so the file-load count starts again.
			GameManager.instance.isLoadSucessData = false;
			GameManager.instance.gameConnector.Reconnect();
			GameManager.instance.numFileDataLoaded = 0;
		}
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_Reconnect_sucess");
	}

	/// <summary>
	/// Receive Info Inviate
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnReceiveShareFacebook(Inbound abstractInbound)
    {
		ResponseReturnCodeInbound data = (ResponseReturnCodeInbound)abstractInbound;

		//when share the diamond successfull will update the mission diamond;
		if (data.returnCode == 0)
		{
			// Ids 1 and 2 advance mission 11 and statistic 11 by one. Id 3 advances mission 13 and
			// statistic 14 by the quantity sent, so a quantity of 5 adds 5 to each.
			if(sellProductOutbound.productId == 1 || sellProductOutbound.productId == 2)
			{
				GameManager.instance.data.profile.UpdateMission(11, 1);
				GameManager.instance.data.profile.UpdateStatistic(11, 1);
			}
			else if(sellProductOutbound.productId == 3)
            {
				GameManager.instance.data.profile.UpdateMission(13, sellProductOutbound.quantity);
				GameManager.instance.data.profile.UpdateStatistic(14, sellProductOutbound.quantity);
			}
		}

		// The callback runs on any return code, after any mission updates.
		if (GameManager.instance.gameConnector.callBackShareInvite != null)
        {
			GameManager.instance.gameConnector.callBackShareInvite(data.returnCode);
        }
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_RequestShareFacebook_sucess");
	}

	/// <summary>
	/// Receives the PVE complete.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnReceivePVEComplete(Inbound abstractInbound)
	{
		PVECompleteInbound data = (PVECompleteInbound)abstractInbound;
		WaitingRequest.Instance.ClosePanel();
		if (GameManager.instance.gameConnector.callbackPVEComplete != null)
		{
			GameManager.instance.gameConnector.callbackPVEComplete(data);
		}
		// The win-chest score from the reply is added after the callback runs.
		GameManager.instance.data.profile.chestWin.AddScore(data.winChestScore);

		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_RequestPVEComplete_sucess");
	}

	/// <summary>
	/// Receives the IAP.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnReceiveIAP(Inbound abstractInbound)
	{
		IAPInbound iap = (IAPInbound)abstractInbound;
		WaitingRequest.Instance.ClosePanel();
		if (iap.returnCode == 0)
		{
			// On success the diamonds are added and the store purchase for this sku is confirmed.
			// The lobby diamond display is refreshed when a scene UI exists.
			GameManager.instance.data.profile.AddDiamond(iap.diamond);
			InAppPurchaseController.instance.ConfirmPendingPurchase(iap.sku);
			if (SceneUIController.instance != null)
			{
				SceneUIController.instance.lobbyController.SetDiamond();
			}
			// The first four entries of listSku each map to a fixed analytics event. Any other sku
			// is treated as a limited event offer.
			if (iap.sku == InAppPurchaseController.instance.listSku[0])
            {
				GAManager.TrackEvent("Shop", "DiamondPackBuy_Bronzepacket");
			}
			else
            if (iap.sku == InAppPurchaseController.instance.listSku[1])
            {
				GAManager.TrackEvent("Shop", "DiamondPackBuy_Silverpacket");
			}
			else
			if (iap.sku == InAppPurchaseController.instance.listSku[2])
			{
				GAManager.TrackEvent("Shop", "DiamondPackBuy_Goldpacket");
			}
			else
			if (iap.sku == InAppPurchaseController.instance.listSku[3])
			{
				GAManager.TrackEvent("Shop", "DiamondPackBuy_Platinumpacket");
			}
			else
            {
				// The shop entry with this sku is found, and its event purchase count goes up by
				// one.
				InfoDataCoin infoData = SceneUIController.instance.shopIAPController.listInfoDataDiamond.FirstOrDefault(
					 (InfoDataCoin a) =>
					 {
						 return a.sku == iap.sku;
					 }
				);

				infoData.eventData.playerData.Time++;
				// Once the count reaches the offer's limit, the event data is dropped: with a
				// limit of 3, the third purchase makes the count 3 and clears it.
				if (infoData.eventData.playerData.Time >= infoData.eventData.data.Time)
				{
					infoData.eventData = null;
				}

				SceneUIController.instance.shopIAPController.SetLayoutDiamond();
				SceneUIController.instance.shopIAPController.objDetails.SetActive(false);
			}

			DialogBehaviour.Instance.ShowDialog("MESSAGE", "Successful purchase");
		}
		else
		{
			// A nonzero return code only shows a failure message and confirms nothing.
			DialogBehaviour.Instance.ShowDialog("MESSAGE", "Fail purchase");
		}
	}

	/// <summary>
	/// Receives the buy iap ontime.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnReceiveBuyIapOntime(Inbound abstractInbound)
	{
		WaitingRequest.Instance.ClosePanel();
		IAPOnTimeBuyInbound iapOnTimeBuyInbound = (IAPOnTimeBuyInbound)abstractInbound;

		if (iapOnTimeBuyInbound.errorCode == 0)
		{
			// The purchase is confirmed only on errorCode 0, and then callBackBuyIAPOntime is
			// called without a null check.
			InAppPurchaseController.instance.ConfirmPendingPurchase(iapOnTimeBuyInbound.sku);


			GameManager.instance.gameConnector.callBackBuyIAPOntime(iapOnTimeBuyInbound);
		}
		else
		{
			DialogBehaviour.Instance.ShowDialog("MESSAGE", "Fail purchase");
		}
	}

	/// <summary>
	/// Receives the IAP ontime.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnReceiveIAPOntime(Inbound abstractInbound)
	{
		IAPOnTimeInbound iapOnTimeInbound = (IAPOnTimeInbound)abstractInbound;
		// The reply is only logged and its data is not stored.
		Debug.Log("IAPOnTimeInbound" + iapOnTimeInbound.iapOntimeData.SkuOnTime);
	}

	/// <summary>
	/// Receives the get link device code.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnReceiveGetLinkDeviceCode(Inbound abstractInbound)
	{
		LinkDeviceReceiveCodeInbound data = (LinkDeviceReceiveCodeInbound)abstractInbound;

		WaitingRequest.Instance.ClosePanel();
		GameManager.instance.gameConnector.callBackGetLinkdeviceCode(data.dataLink);
	}

	/// <summary>
	/// Receives the swap deveice.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnReceiveSwapDeveice(Inbound abstractInbound)
	{
		Helper.ShowDebug("da tra ve");
		ResponseReturnCodeInbound data = (ResponseReturnCodeInbound)abstractInbound;
		WaitingRequest.Instance.ClosePanel();
		// Passes only the return code; callBackSwapDevice must be set before a code 18 reply
		// arrives.
		GameManager.instance.gameConnector.callBackSwapDevice(data.returnCode);
	}

	/// <summary>
	/// Handles the open chest free.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnOpenChestFree(Inbound abstractInbound) 
	{
		OpenChestFreeInbound data = (OpenChestFreeInbound)abstractInbound;
		// Called without a null check, so callbackOpenChestFree must be assigned first.
		GameManager.instance.gameConnector.callbackOpenChestFree(data);
		WaitingRequest.Instance.ClosePanel();
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_OpenChestFree");
	}

	/// <summary>
	/// Handles the open chest win.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnOpenChestWin(Inbound abstractInbound) 
	{
		OpenChestWinInbound data = (OpenChestWinInbound)abstractInbound;
		// Called without a null check, so callbackOpenChestWin must be assigned first.
		GameManager.instance.gameConnector.callbackOpenChestWin(data);
		WaitingRequest.Instance.ClosePanel();
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_OpenChestWin");
	}

	/// <summary>
	/// Handles the view ads chest free.
	/// </summary>
	/// <param name="abstractInbound">Abstract inbound.</param>
	public void OnViewAdsChestFree(Inbound abstractInbound)
	{
		ViewAdsChestFreeInbound data = (ViewAdsChestFreeInbound)abstractInbound;
		// Called without a null check, so callbackViewAdsChestFree must be assigned first.
		GameManager.instance.gameConnector.callbackViewAdsChestFree(data);
		WaitingRequest.Instance.ClosePanel();
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_ViewAdsChestFree");
	}

	public void OnGetListRoadMapAds(Inbound abstractInbound) 
	{
		RoadMapAdsDataInbound data = (RoadMapAdsDataInbound)abstractInbound;
		GameManager.instance.data.roadMapAds = data.mapAds;
		WaitingRequest.Instance.ClosePanel();
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_GetDataRoadMapAds");
	}

	public void OnReceiveRoadMapGift(Inbound abstractInbound)
	{
		ResponseReturnCodeInbound data = (ResponseReturnCodeInbound)abstractInbound;
		// Passes only the return code, and the callback must already be set.
		GameManager.instance.gameConnector.callbackGetRewardRoadMapAds(data.returnCode);
		WaitingRequest.Instance.ClosePanel();
		TimeOutController.instance.RequestServerSuccess("TimeOut_EvenInGame", "TimeOut_GetRewardRoadMapAds");
	}

	public void OnGetMails(byte code, List<Mail> mails)
	{
		// The badge flag is true only for a non-null, non-empty list that has at least one NEW
		// mail; an empty list clears it.
		GameManager.instance.isMailNotify = mails != null && mails.Count > 0 && mails.Any((Mail a) => {
			return a.mailState == MailState.NEW;
		});
		if (SceneUIController.instance != null)
		{
			// The mail canvas opens only if the user had clicked mail. The click flag is reset
			// either way, so a later list refresh does not reopen it.
			if (SceneUIController.instance.boddyLobbyController.isClickMail)
			{
				SceneUIController.instance.OpenCanvasMail();
			}
			SceneUIController.instance.boddyLobbyController.isClickMail = false;
		}

		// While startup data is still loading, the mail reply also calls GameManager.LoadScene.
		if (!(GameManager.instance.isLoadSucessData))
		{
			GameManager.instance.LoadScene();
		}
	}

	public void OnNewMailNotification()
	{
		GameManager.instance.isMailNotify = true;
		// With no lobby UI present, the notice is queued through NotificationController instead of
		// marking the lobby.
		if (SceneUIController.instance != null)
		{
			SceneUIController.instance.boddyLobbyController.SetNoteMail();
		}
		else
		{
			NotificationController.instance.AddNotify("You have a new mail.");
		}
	}

	void OnReceiveDataEvent(byte arg1, List<ALLATRO.App.Events.Event> arg2)	
	{
		// LoadScene is called first, then the new events are merged with the player data the event
		// manager holds.
		GameManager.instance.LoadScene();

		GameManager.instance.data.FillEventData(arg2, GameManager.instance.gameConnector.eventManager.eventPlayerDatas);

		if (SceneUIController.instance != null)
		{
			Helper.ShowDebugColor("Dung dua bo");
			SceneUIController.instance.boddyLobbyController.SetNoteEvent();
			SceneUIController.instance.shopController.dataShop.ReloadEventDataShop();
			if (SceneUIController.instance.shopIAPController != null)
			{
				SceneUIController.instance.shopIAPController.ReloadEventData();
				SceneUIController.instance.shopIAPController.SetLayoutDiamond();
				SceneUIController.instance.shopIAPController.SetLayoutCoin();
			}
			

			// Closing and reopening the event canvas rebuilds it with the new event data.
			if (SceneUIController.instance.eventUIController != null && SceneUIController.instance.eventUIController.gameObject.activeSelf)
			{
				SceneUIController.instance.CloseCanvasEvent();
				SceneUIController.instance.OpenCanvasEvent();
			}

			if (SceneUIController.instance.shopIAPController != null && SceneUIController.instance.shopIAPController.gameObject.activeSelf)
			{
				// An open IAP shop is closed and the coin shop opened in its place.
				SceneUIController.instance.CloseShopIAP();
				SceneUIController.instance.OpenShopCoin();
			}

			if (SceneUIController.instance.canvasShop.activeSelf)
			{
				SceneUIController.instance.CloseCanvasShop();
				SceneUIController.instance.OpenCanvasShop();
			}

		}
	}

    void OnReceivePlayerDataEvent(byte arg1, List<EventPlayerData> arg2)
    {
		GameManager.instance.LoadScene();
		// Mirrors OnReceiveDataEvent: the new player data is merged with the event list the event
		// manager already holds.
		GameManager.instance.data.FillEventData(GameManager.instance.gameConnector.eventManager.events, arg2);
	}

	/// <summary>
	/// Send failures are ignored, and the id in arg1 is unused.
	/// </summary>
	void OnSendMessageFail(long arg1)
    {
        
    }

	void OnNewMessage(byte code, string playerName, long playerId, string message)
    {


		// Only messages with code 1 are stored and shown; other codes are dropped.
		if (code == 1)
		{

			if (GameManager.instance.data.chatData == null)
				GameManager.instance.data.chatData = new List<ChatData>();

			// Keeps at most 20 messages: when 20 are held, the oldest is removed before adding, so
			// the count stays at 20.
			if (GameManager.instance.data.chatData.Count >= 20)
				GameManager.instance.data.chatData.RemoveAt(0);

			ChatData data = new ChatData
			{
				playerId = playerId,
				playerName = playerName,
				message = message
			};
			GameManager.instance.data.chatData.Add(data);

			if (GameManager.instance.gameConnector.callbackNewMessage != null)
			{
				GameManager.instance.gameConnector.callbackNewMessage(data);
			}
			// The chat flag is set even when no lobby UI exists, so the badge can show later.
			GameManager.instance.isNewChat = true;
			if (SceneUIController.instance != null)
				{
				SceneUIController.instance.boddyLobbyController.uiLobbyChat.AddMsg(data);
				SceneUIController.instance.boddyLobbyController.SetNoteChat();
			}
			
		}
	}

	public void OnReceiveDisconnect(Inbound abstractInbound)
    {
		ResponseReturnCodeInbound responseReturnCodeInbound = (ResponseReturnCodeInbound)abstractInbound;
		// The reply code is always stored. Only code 3 shows the choice to reconnect this device
		// or quit the game.
		GameManager.instance.gameConnector.statusDisconnect = responseReturnCodeInbound.returnCode;
		if (responseReturnCodeInbound.returnCode == 3)
		{
			DialogBehaviour.Instance.ShowDialog("System", "Your account is logged into from another device. Sign into this device?",GameManager.instance.gameConnector.Reconnect, Helper.QuitGame);
		}
	}
	#endregion
}
