/*
 * Defines the shared base for a network connection. Subclasses implement connecting, sending,
 * pinging and disconnecting, while the base holds the options and the current ConnectionState and
 * dispatches the public callback delegates. Subclasses report transitions through
 * RaiseConnectionEvent, which updates the state via ChangeState and invokes the matching callback
 * only when the state actually changed. Incoming bytes are reported through
 * RaiseDataReceivedEvent. Disposing simply runs the subclass's Disconnect.
 */
using System;
using System.Net;

namespace UnifiedNetwork
{
    public abstract class AbstractConnection : IDisposable
    {
        #region Public Attribute
        public ConnectorOptions options { get; private set; }
        public ConnectionState state { get; protected set; }
        #endregion

        #region Callback Event Attribute
        /// <summary>
        /// Callers assign these public delegate fields directly. Each one fires only on a real
        /// transition into its state, never when the current state is reported again.
        /// </summary>
        public ConnectionEvent OnConnected;
        public ConnectionEvent OnConnecting;
        public ConnectionEvent OnDisconnected;
        public ConnectionEvent OnDisconnecting;
        public OnDataReceived OnDataReceived;
        #endregion

        #region Abstract Method
        public abstract bool Initialize();
        public abstract void Connect(bool forceReconnect = false);
        public abstract void Disconnect();
        public abstract bool IsConnected();
        public abstract bool Ping(byte pingId);
        public abstract void Send(byte[] data, int bytesNeedWrite);
        public abstract IPEndPoint GetConnectedIPEndPoint();
        #endregion

        /// <summary>
        /// A new connection starts DISCONNECTED, so a subclass that raises DISCONNECTED before any
        /// other transition invokes no OnDisconnected callback.
        /// </summary>
        public AbstractConnection(ConnectorOptions options)
        {
            this.options = options;
            state = ConnectionState.DISCONNECTED;
        }

        protected void RaiseConnectionEvent(ConnectionState state)
        {
            // ChangeState both stores the new state and acts as the guard. Because the state is
            // stored before the callback runs, a handler that reads state sees the new value.
            if (ChangeState(state))
            {
                ConnectionEvent callback = null;
                switch (state)
                {
                    case ConnectionState.CONNECTED:
                        callback = OnConnected;
                        break;
                    case ConnectionState.CONNECTING:
                        callback = OnConnecting;
                        break;
                    case ConnectionState.DISCONNECTED:
                        callback = OnDisconnected;
                        break;
                    case ConnectionState.DISCONNECTING:
                        callback = OnDisconnecting;
                        break;
                }
                if (callback != null)
                {
                    // Exceptions from a user handler are swallowed, so a failing callback cannot
                    // abort the subclass code that raised the event.
                    try
                    {
                        callback.Invoke();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        protected void RaiseDataReceivedEvent(byte[] data, int bytesNeedRead)
        {
            if (OnDataReceived != null)
            {
                // As with connection events, a throwing data handler is ignored and the receive
                // path that called this continues.
                try
                {
                    OnDataReceived(data, bytesNeedRead);
                }
                catch (Exception)
                {
                }
            }
        }

        public string GetAddress()
        {
            return options.Address;
        }

        /// <summary>
        /// Returns true only when the state differs; for example, CONNECTING to CONNECTED returns
        /// true, but setting CONNECTED while already CONNECTED returns false and leaves nothing to
        /// raise.
        /// </summary>
        protected bool ChangeState(ConnectionState newState)
        {
            if (state != newState)
            {
                state = newState;
                return true;
            }
            return false;
        }

        #region implement IDisposable
        public void Dispose()
        {
            Disconnect();
        }

        #endregion
    }
}
