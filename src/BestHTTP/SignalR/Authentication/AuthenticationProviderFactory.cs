/*
 * Callbacks reporting a SignalR authentication provider's success, or its failure with a reason.
 */
using BestHTTP.SignalR.Authentication;

namespace BestHTTP.SignalR.Authentication
{
    public delegate void OnAuthenticationSuccededDelegate(IAuthenticationProvider provider);

    public delegate void OnAuthenticationFailedDelegate(IAuthenticationProvider provider, string reason);
}
