using System;

namespace BestHTTP.ServerSentEvents
{
    /// <summary>
    /// Possible states of a <see cref="EventSource"/> object.
    /// </summary>
    public enum States
    {
        /// <summary>
        /// Object created, but the connection to the server not yet started.
        /// </summary>
        Initial,

        /// <summary>
        /// The object is in the process of connecting to the server.
        /// </summary>
        Connecting,

        /// <summary>
        /// An open connection is established with the server.
        /// </summary>
        Open,

        /// <summary>
        /// The object is in the process of reestablishing the connection with the server after a reconnection interval passed.
        /// </summary>
        Retrying,

        /// <summary>
        /// The <see cref="EventSource.Close"/> function are called, but no more message are delivered. Closing event is are also called.
        /// </summary>
        Closing,

        /// <summary>
        /// The <see cref="EventSource.Close"/> function are called, but no more message are delivered. Closed event is are also called.
        /// </summary>
        Closed
    }
}
