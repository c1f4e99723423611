using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR.Hubs
{
    /// <summary>
    /// Called when a hub invocation's response received.
    /// </summary>
    public delegate void OnMethodCallCallbackDelegate(Hub hub, MethodCallMessage methodCall);

    /// <summary>
    /// Called when the server calls a method on the client.
    /// </summary>
    public delegate void OnMethodCallDelegate(Hub hub, string method, params object[] args);

    /// <summary>
    /// Called when a message received from the server and the client's message failed.
    /// </summary>
    public delegate void OnMethodFailedDelegate(Hub hub, ClientMessage originalMessage, FailureMessage error);

    /// <summary>
    /// Called when a progress message received for a client's message.
    /// </summary>
    public delegate void OnMethodProgressDelegate(Hub hub, ClientMessage originialMessage, ProgressMessage progress);
}
