/*
 * Wraps the SDK's AuthManager: public methods forward requests to it, and results come back only
 * through the six event handlers subscribed in the constructor. Access-token success stores the
 * token and user id, then connects the game connector. Link-id calls store a security code or
 * replace the token and id. accessToken, userId and linkIdCode keep their default values until a
 * matching success handler runs.
 */
using UnityEngine;
using ALLATRO.Sdk.Authentication;
using System;

public class LoginManager
{
    AuthManager authManager;

    public string accessToken { get; private set; }
    public long userId { get; private set; }
    public string linkIdCode { get; private set; }

    public LoginManager(string apiKey, string configPassword, bool isSandbox)
    {
        this.authManager = new AuthManager(apiKey, configPassword, isSandbox);

        // Each request has a success and a fail event, and this class writes its state only inside
        // these handlers.
        this.authManager.onGetAccessTokenSuccess += OnGetAccessTokenSuccess;
        this.authManager.onGetAccessTokenFail += OnGetAccessTokenFail;
        this.authManager.onGetLinkIdCodeSuccess += OnGetLinkIdCodeSuccess;
        this.authManager.onGetLinkIdCodeFail += OnGetLinkIdCodeFail;
        this.authManager.onAuthLinkIdCodeSuccess += OnAuthLinkIdSuccess;
        this.authManager.onAuthLinkIdCodeFail += OnAuthLinkIdFail;
    }

    public void GetAccessToken(Provider provider, string providerKey, bool renew){
        this.authManager.GetAccessToken(provider, providerKey, renew);
    }

    private void OnGetAccessTokenSuccess(string accessToken, long userId)
    {
        this.accessToken = accessToken;
        this.userId = userId;
        GameManager.instance.gameConnector.Connect();
		// Success and failure both call RequestServerSuccess under "TimeOut_Login", told apart
		// only by the "_T" or "_F" suffix.
		TimeOutController.instance.RequestServerSuccess("TimeOut_Login","Login_authen_T");
    }

    private void OnGetAccessTokenFail(int code, string msg, string dataText)
    {
		// On failure the token and user id are left unchanged, and Connect is not called.
		TimeOutController.instance.RequestServerSuccess("TimeOut_Login","Login_authen_F");
    }

    public void GetLinkIdCode(long userId){
        this.authManager.GetLinkIdCode(userId);
    }

    private void OnGetLinkIdCodeSuccess(String securityCode)
    {
        Debug.Log("getLinkIdCodeSuccessListener");
        this.linkIdCode = securityCode;
    }

    private void OnGetLinkIdCodeFail(int code, string msg, string dataText)
    {
        Debug.Log("------- getLinkIdCodeFailListener " + code + " - " + msg + " " + dataText);
    }

    public void AuthLinkIdCode(string securityCode, Provider provider, string providerKey){
        this.authManager.AuthLinkId(securityCode, provider, providerKey, null);
    }

    private void OnAuthLinkIdSuccess(string accessToken, long userId)
    {
        Debug.Log("AuthLinkIdSuccessListener ; UserId = " + userId);
        // Overwrites the same token and user id that GetAccessToken sets, but unlike
        // OnGetAccessTokenSuccess it does not call Connect.
        this.accessToken = accessToken;
        this.userId = userId;
    }

    private void OnAuthLinkIdFail(int code, string msg, string dataText)
    {
        Debug.Log("------- AuthLinkIdFailListener " + code + " - " + msg + " " + dataText);
    }
}
