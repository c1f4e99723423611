namespace BestHTTP.SocketIO.Events
{
    /// <summary>
    /// Standarnd event handler callback.
    /// </summary>
    public delegate void SocketIOCallback(Socket socket, Packet packet, params object[] args);

    /// <summary>
    /// Standard ack callback.
    /// </summary>
    public delegate void SocketIOAckCallback(Socket socket, Packet packet, params object[] args);
}
