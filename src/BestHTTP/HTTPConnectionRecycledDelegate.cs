using BestHTTP.Connections;

namespace BestHTTP
{
    /// <summary>
    /// For internal use only.
    /// </summary>
    internal delegate void HTTPConnectionRecycledDelegate(ConnectionBase conn);
}
