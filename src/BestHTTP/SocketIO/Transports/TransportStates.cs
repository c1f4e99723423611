namespace BestHTTP.SocketIO.Transports
{
    /// <summary>
    /// Transport states.
    /// </summary>
    public enum TransportStates
    {
        /// <summary>
        /// Connecting to the server and doing the handshare process.
        /// </summary>
        Connecting,

        /// <summary>
        /// Doing the last steps of the handshake process before report open state.
        /// </summary>
        Opening,

        /// <summary>
        /// Successfully connected and handshaked.
        /// </summary>
        Open,

        /// <summary>
        /// Close message received or Close called
        /// </summary>
        Closed,

        /// <summary>
        /// Polling paused.
        /// </summary>
        Paused
    }
}
