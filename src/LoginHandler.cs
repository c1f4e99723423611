/*
 * Sends the login request and, on a successful code-3 reply, starts the follow-up data, mail,
 * event and road-map requests and chooses which hero the player uses; a separate code-50 reply
 * moves the game to the character-choice scene. GetData also initialises game data and subscribes
 * the news listener, whose callback only calls LoadScene. Both a successful and a failed login
 * report the login timeout as done.
 */
using System.Collections.Generic;
using UnifiedNetwork;
using UnityEngine;

using SimpleJSON;
using UnityEngine.UI;
using ALLATRO.App.News;

public class LoginHandler : AbstractHandler
{
    public LoginHandler(Connector connector) : base(connector)
    {
        loginOutbound = new LoginOutbound();

        RegisterAllReceiver();
    }

    LoginOutbound loginOutbound { get; set; }
    public void RegisterAllReceiver()
    {
        RegisterReceiver(3, new LoginInbound(), OnReceiveData);
        RegisterReceiver(50, new GetInfoGiftNewbie(), OnReceiveDataNewbie);
    }
    public void GetData(string token, string deviceId, string email)
    {
        loginOutbound.token = token;
        loginOutbound.deviceId = deviceId;
        // A null email is replaced by a fixed placeholder string before sending.
        loginOutbound.email = (email == null) ? "kakashi" : email;
        connector.Send(3, loginOutbound);
        GameManager.instance.InitData();

        GameManager.instance.gameConnector.newsManager.RegisterListener(OnReceiveDataNews, null, null);
        TimeOutController.instance.StartCountTimeOut("TimeOut_Login", "TimeOut_Login");
    }

    public void OnReceiveData(Inbound abstractInbound)
    {
        LoginInbound loginInbound = (LoginInbound)abstractInbound;

        if (loginInbound.isLoginSuccess)
        {
            // Starts DataHandler.GetData, whose eleven counted replies complete the
            // "TimeOut_Loading" timeout.
            GameManager.instance.gameConnector.dataHandler.GetData();
            GameManager.instance.gameConnector.mailManager.GetMails(0, 50);
            GameManager.instance.gameConnector.eventManager.GetEvents();
            GameManager.instance.gameConnector.eventManager.GetEventPlayerDatas();
            GameManager.instance.gameConnector.requestServer.GetDataRoadMapAds();
            int idHeroServer = 0;
            int idHeroClient = (int)ProfileManager.userProfile.idPlayer;
            // The stored client id is converted to server numbering before the ownership check; a
            // server id of 1 is treated like an unowned hero and falls to the default choice.
            idHeroServer = Config.ConvertIdHeroClientToServer(idHeroClient);
            if (GameManager.instance.data.profile.CheckContainHero(idHeroServer) && idHeroServer != 1)
            {
                GameManager.instance.typePlayer = (TYPE_PLAYER_HEROS)(int)ProfileManager.userProfile.idPlayer;
            }
            else
            {
                // Gender 0 for hero 1 selects the default girl with client id 0, any other value
                // the default boy with id 1, and the choice is written back to the profile.
                if (GameManager.instance.data.profile.GetGenderHero(1) == 0)
                {
                    GameManager.instance.typePlayer = TYPE_PLAYER_HEROS.DEFAULT_GIRL;
                    ProfileManager.userProfile.idPlayer.Set(0);
                }
                else
                {
                    GameManager.instance.typePlayer = TYPE_PLAYER_HEROS.DEFAULT_BOY;
                    ProfileManager.userProfile.idPlayer.Set(1);
                }
            }
            GAManager.Init(GameManager.instance.data.profile.name, GameManager.instance.data.profile.userId);
            GAManager.LogLogin();
            GAManager.LogOpen();
        }
        else
        {
            DialogBehaviour.Instance.ShowDialog("SYSTEM", "Login failed!");
        }
        // Runs on failure too, so a rejected login still stops the login timeout after the dialog
        // is shown.
        TimeOutController.instance.RequestServerSuccess("TimeOut_Login", "TimeOut_Login_sucess");
    }
    public void OnReceiveDataNewbie(Inbound abstractInbound)
    {
        GetInfoGiftNewbie getInfoGiftNewbie = (GetInfoGiftNewbie)abstractInbound;
        GAManager.TrackEvent("Login", "Login_success");
        WaitingRequest.Instance.ClosePanel();
        // Coming from the offline tutorial, the scene is faded in directly and the flag is
        // cleared, so later newbie replies go through the async loader.
        if (GameManager.instance.isSceneTutorialOffline)
        {
            SceneFading.Instance.LoadLevelAsync("UIChooseCharacter");
            GameManager.instance.isSceneTutorialOffline = false;
        }
        else
        {
            LoadingAsync.instance.StartLoading("UIChooseCharacter");
        }
    }

    public void OnReceiveDataNews(byte code, List<ALLATRO.App.News.News> news)
    {
        GameManager.instance.LoadScene();
    }

}
