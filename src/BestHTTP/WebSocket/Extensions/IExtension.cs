using BestHTTP.WebSocket.Frames;

namespace BestHTTP.WebSocket.Extensions
{
    /// <summary>
    /// Call order: AddNegotiation and ParseNegotiation during the upgrade, then GetFrameHeader and
    /// Encode for each outgoing frame, and Decode for each incoming one.
    /// </summary>
    public interface IExtension
    {
        /// <summary>
        /// The AddNegotiation method is called during the http-upgrade.
        /// </summary>
        void AddNegotiation(HTTPRequest request);

        /// <summary>
        /// After the http-upgrade the server returns with the selected extensions. This method called to check the server response and return true if everything is ok.
        /// </summary>
        bool ParseNegotiation(WebSocketResponse resp);

        /// <summary>
        /// In the process of encoding a frame new headers can be added. This method will be called before encoding a websocket frame to get the right additional header bits.
        /// </summary>
        byte GetFrameHeader(WebSocketFrame writer, byte inFlag);

        /// <summary>
        /// This method must encode a frame.
        /// </summary>
        byte[] Encode(WebSocketFrame writer);

        /// <summary>
        /// This method must decode a frame.
        /// </summary>
        byte[] Decode(byte header, byte[] data);
    }
}
