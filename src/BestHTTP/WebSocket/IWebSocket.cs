/*
 * Callback signatures for a WebSocket's lifecycle: open, text and binary messages, close with a
 * ushort status code and text, and errors given either as an exception or as a reason string.
 * Incomplete frames are handed over through their frame reader.
 */
using System;

using BestHTTP.Extensions;
using BestHTTP.WebSocket.Frames;

namespace BestHTTP.WebSocket
{
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);
    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);
    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, ushort code, string message);
    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);
    public delegate void OnWebSocketBinaryDelegate(WebSocket webSocket, byte[] data);
    public delegate void OnWebSocketIncompleteFrameDelegate(WebSocket webSocket, WebSocketFrameReader frame);
    public delegate void OnWebSocketErrorDescriptionDelegate(WebSocket webSocket, string reason);
}
