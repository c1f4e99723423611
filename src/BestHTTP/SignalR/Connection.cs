using System;
using BestHTTP.SignalR.Authentication;
using BestHTTP.Logger;
using BestHTTP.Extensions;
using BestHTTP.SignalR.Hubs;
using BestHTTP.SignalR.Messages;
using BestHTTP.JSON;
using BestHTTP.SignalR.Transports;

namespace BestHTTP.SignalR
{
    /// <summary>
    /// Possible states of a <see cref="Connection"/> object.
    /// </summary>
    public enum ConnectionStates
    {
        /// <summary>
        /// Initial is 0, so a fresh field reads as not started.
        /// </summary>
        Initial,
        Authenticating,
        Negotiating,
        Connecting,
        Connected,
        Reconnecting,
        Closed,
    }

    public enum MessageTypes
    {
        /// <summary>
        /// For internal use only. Recevied when the server want's to sent something to the clients.
        /// </summary>
        KeepAlive,

        Data,

        Multiple,

        Result,

        Failure,

        MethodCall,

        Progress
    }

    /// <summary>
    /// Connection version.
    /// </summary>
    public enum ProtocolVersions : byte
    {
        /// <summary>
        /// Values are 0, 1 and 2 in version order, so &gt;= picks a minimum version.
        /// </summary>
        Protocol_2_0,
        Protocol_2_1,
        Protocol_2_2
    }

    /// <summary>
    /// Each kind is passed to OnPrepareRequestDelegate, so a handler can change only one kind, such
    /// as Negotiate requests.
    /// </summary>
    public enum RequestTypes
    {
        Negotiate,
        Connect,
        Start,
        Poll,
        Send,
        Reconnect,
        Abort,
        Ping
    }

    public enum TransportTypes
    {
        WebSocket,
        ServerSentEvents,
        LongPoll
    }
}
