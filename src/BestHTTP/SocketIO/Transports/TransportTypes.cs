namespace BestHTTP.SocketIO.Transports
{
    /// <summary>
    /// Transport type enum.
    /// </summary>
    public enum TransportTypes
    {
        /// <summary>
        /// Uses long-pullings, so it's compatible with BestHTTP.
        /// </summary>
        Polling,

#if !UNITY_WEBGL || UNITY_EDITOR
        //Firefox has problems with sending more than one upgrage header
        // https://bugzilla.mozilla.org/show_bug.cgi?id=860674

        /// <summary>
        /// Uses websockets.
        /// </summary>
        WebSocket
#endif
    }
}
