namespace BestHTTP
{
    /// <summary>
    /// Represents an underlying communication protocol. For example WebSocket, Socket.IO, SSE, etc.
    /// </summary>
    public interface IProtocol
    {
        /// <summary>
        /// Read-only here, so closing is done by the implementing protocol, not through this
        /// interface.
        /// </summary>
        bool IsClosed { get; }

        void HandleEvents();
    }
}
