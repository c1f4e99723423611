/*
 * Unity component for driving a Connector by hand. Start applies the chosen log levels to
 * UnifiedLogger and BestHTTP. Each public action first calls Init, which creates and configures
 * the Connector and a TestHandler only once, so the actions can be triggered in any order.
 * Connection state changes reach the private callbacks, which only log them, and OnApplicationQuit
 * disposes the connector.
 */
using BestHTTP.Logger;
using UnityEngine;

namespace UnifiedNetwork.Test {
    public class TestConnector : MonoBehaviour {
        public string hostName;
        public int port;
        public string urlPostFix;
        public ConnectionProtocol protocol;
        public LoggerMode unifiedNetworkLoggerMode;
        public Loglevels bestHttpLogLevel;

        private Connector connector;
        private TestHandler testHandler;

        private void Start() {
            UnifiedLogger.SetMode(unifiedNetworkLoggerMode);
            BestHTTP.HTTPManager.Logger.Level = bestHttpLogLevel;
        }

        /// <summary>
        /// Setting the field to null after Dispose means a later Init call builds a new Connector
        /// rather than using the disposed one.
        /// </summary>
        private void OnApplicationQuit() {
            if (connector != null) {
                connector.Dispose();
                connector = null;
            }
        }

        /// <summary>
        /// The body runs only while connector is null. The four callbacks are attached only when
        /// Initialize returns true, but testHandler is created in both cases.
        /// </summary>
        public void Init() {
            if (connector == null) {
                connector = new Connector();
                ConnectorOptions options = new ConnectorOptions(hostName, port, protocol);
                options.WebSocketUrlPostfix = urlPostFix;
				
                bool isInitSuccess = connector.Initialize(options);

                if (isInitSuccess) {
                    connector.OnConnected = OnConnected;
                    connector.OnConnecting = OnConnecting;
                    connector.OnDisconnected = OnDisconnected;
                    connector.OnDisconnecting = OnDisconnecting;
                } else {
                    Debug.Log("Error init connector");
                }
                
                testHandler = new TestHandler(connector);
            }
        }

        public void Connect() {
            Init();
            // Connect and Reconnect differ only in the flag passed to Connector.Connect: false
            // here, true in Reconnect.
            connector.Connect(false);
        }

        public void Reconnect() {
            Init();
            connector.Connect(true);
        }

        public void Disconnect() {
            Init();
            connector.Disconnect();
        }

        public void SendData() {
            Init();
            testHandler.TestSend();
        }

        public void SendEmpty() {
            Init();
            testHandler.TestSendEmpty();
        }

        public void SendWithoutOutbound() {
            Init();
            testHandler.TestSendWithoutOutbound();
        }

        public void CheckConnection() {
            Init();
            Debug.Log("Connection State: Connected = " + connector.IsConnected());
        }

        public void Ping() {
            Init();
            Debug.Log("Ping: " + connector.Ping());
        }
        
        public void PrintLatency() {
            Init();
            Debug.Log("Latest latency: " + connector.GetLatestLatency() + "ms");
            Debug.Log("Average latency: " + connector.GetAverageLatency() + "ms");
        }
        
        private void OnConnected() {
            Debug.Log("Callback: connected");
        }
        
        private void OnConnecting() {
            Debug.Log("Callback: connecting");
        }
        
        private void OnDisconnected() {
            Debug.Log("Callback: disconnected");
        }
        
        private void OnDisconnecting() {
            Debug.Log("Callback: disconnecting");
        }
    }
}
