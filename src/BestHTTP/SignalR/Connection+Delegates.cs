using BestHTTP.SignalR.Authentication;

namespace BestHTTP.SignalR
{
    /// <summary>
    /// Called when the <see cref="Connection"/> closed.
    /// </summary>
    public delegate void OnClosedDelegate(Connection connection);

    /// <summary>
    /// Called when the <see cref="Connection"/> successfully connected to the server.
    /// </summary>
    public delegate void OnConnectedDelegate(Connection connection);

    /// <summary>
    /// Called when an error occurs during negotiation.
    /// </summary>
    public delegate void OnErrorDelegate(Connection connection, string error);

    /// <summary>
    /// Called when a message received that is not addressed to a hub.
    /// </summary>
    public delegate void OnNonHubMessageDelegate(Connection connection, object data);

    /// <summary>
    /// Called before the connection send a request to the server.
    /// </summary>
    public delegate void OnPrepareRequestDelegate(Connection connection, BestHTTP.HTTPRequest req, RequestTypes type);

    /// <summary>
    /// Called when the connection's internal state changed.
    /// </summary>
    public delegate void OnStateChanged(Connection connection, ConnectionStates oldState, ConnectionStates newState);
}
