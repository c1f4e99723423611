using System.Collections.Generic;

namespace BestHTTP
{
    /// <summary>
    /// Called before HTTPRequest sends out the http header to the server. You can use it to modify the sent http headers. Not supported on WebGL platform.
    /// </summary>
    public delegate void OnBeforeHeaderSendDelegate(HTTPRequest req);

    /// <summary>
    /// Called when an internal redirection is about to be made. If returns true redirection must be made otherwise it will be set to the Finished State.
    /// </summary>
    public delegate bool OnBeforeRedirectionDelegate(HTTPRequest originalRequest, HTTPResponse response, System.Uri redirectUri);

    /// <summary>
    /// Called when data received from the server. Only on UnityWeb and 3rs Party Platforms
    /// </summary>
    public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, int downloaded, int downloadLength);

    /// <summary>
    /// Enumerates each header and its value.
    /// </summary>
    public delegate void OnHeaderEnumerationDelegate(string header, List<string> values);

    /// <summary>
    /// Called when the full response(or the last chunk in case of fragmented responses) are received and processed. Called only once for a HTTPRequest
    /// </summary>
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    /// <summary>
    /// Called when data sent to the server. Only on UnityWeb and 3rs Party Platforms
    /// </summary>
    public delegate void OnUploadProgressDelegate(HTTPRequest originalRequest, long uploaded, long uploadLength);
}
