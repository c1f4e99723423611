namespace BestHTTP.SocketIO
{
    /// <summary>
    /// All protocol defined 
    /// </summary>
    public enum SocketIOErrors
    {
        /// <summary>
        /// Unknown transport has been requested during the handshake.
        /// </summary>
        UnknownTransport = 0x00,

        /// <summary>
        /// Client requested with an unknown session id during the handshake.
        /// </summary>
        UnknownSid,

        /// <summary>
        /// The requested transport doesn't recognize the handshake method.
        /// </summary>
        BadHandshakeMethod,

        /// <summary>
        /// For example a POST request with a GET query string parameter.
        /// </summary>
        BadRequest,

        /// <summary>
        /// Others.
        /// </summary>
        Internal,
        
        /// <summary>
        /// Error is defined by the User-Code.
        /// </summary>
        User,

        /// <summary>
        /// Custom error code defined by an extension.
        /// </summary>
        Custom
    }
}
