/*
 * Callback signatures for access-token and link-code results, and for errors that carry an HTTP
 * status, a message and raw data.
 */
namespace ALLATRO.Sdk.Authentication
{
    public delegate void OnGetAccessTokenSuccessListener(string accessToken, long userId);
    public delegate void OnGetLinkIdCodeSuccessListener(string securityCode);
    public delegate void OnError(int httpStatusCode, string message, string data);
}
