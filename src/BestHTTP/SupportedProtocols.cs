namespace BestHTTP
{
    /// <summary>
    /// Supported protocols.
    /// </summary>
    public enum SupportedProtocols
    {
        /// <summary>
        /// Not used value.
        /// </summary>
        Unknown,

        /// <summary>
        /// HTTP or HTTPS.
        /// </summary>
        HTTP,

        /// <summary>
        /// WebSocket or Secure WebSocket.
        /// </summary>
        WebSocket,

        /// <summary>
        /// Server-Sent Event over HTTP or HTTPS.
        /// </summary>
        ServerSentEvents,
    }
}
