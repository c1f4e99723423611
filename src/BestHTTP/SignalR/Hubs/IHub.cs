using BestHTTP.SignalR.Messages;

namespace BestHTTP.SignalR.Hubs
{
    /// <summary>
    /// General interface for server hubs
    /// </summary>
    public interface IHub
    {
        Connection Connection { get; set; }

        bool Call(ClientMessage msg);

        /// <summary>
        /// Returns true, if the given message sent to the server.
        /// </summary>
        bool HasSentMessageId(ulong id);

        void Close();

        void OnMethod(MethodCallMessage msg);

        /// <summary>
        /// Receives every IServerMessage kind; OnMethod takes only MethodCallMessage, where the
        /// server calls the client.
        /// </summary>
        void OnMessage(IServerMessage msg);
    }
}
