namespace UnifiedNetwork {
    /// <summary>
    /// Introduces basic Op codes used with the workflow in the project.
    /// </summary>
    public class BaseOpCode {
        /// <summary>
        /// Tells server that this draw wants to disconnect
        /// </summary>
        public const byte DISCONNECT = 0;

        /// <summary>
        /// Sends a ping
        /// </summary>
        public const byte PING = 1;

        /// <summary>
        /// Sent after tcp connection or wss connection to send any required data.
        /// </summary>
        public const byte HAND_SHAKE = 2;

        /// <summary>
        /// Tells game server(the server which hosting on RDS) that there's a login to game server. Important to login to multi server
        /// </summary>
        public const byte LOGIN = 3;

        /// <summary>
        /// Tells master server that servers data. Served purpose is to increase the amount of user per a game server
        /// </summary>
        public const byte GAME_SERVER_TO_MASTER_SERVER = 4;

        /// <summary>
        /// Reconnection event that uses to migrate the users.
        /// </summary>
        public const byte RECONNECT = 5;
    }
}
