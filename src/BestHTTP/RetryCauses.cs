/*
 * Internal cause codes for retrying a request; None, the zero value, is the default.
 */
using BestHTTP.Extensions;
using BestHTTP.Cookies;
using BestHTTP.Authentication;
using BestHTTP.Forms;
using BestHTTP.Logger;
using BestHTTP.Connections;

namespace BestHTTP
{
    internal enum RetryCauses
    {
        None,
        Reconnect,
        Authenticate,
        ProxyAuthenticate
    }
}
