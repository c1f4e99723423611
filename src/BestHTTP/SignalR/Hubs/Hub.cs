/*
 * Callback for a hub method result, given the hub, the sent message and the reply.
 */
using BestHTTP.SignalR.Hubs;
using BestHTTP.JSON;

namespace BestHTTP.SignalR.Hubs
{
    public delegate void OnMethodResultDelegate(Hub hub, BestHTTP.SignalR.Messages.ClientMessage originalMessage, BestHTTP.SignalR.Messages.ResultMessage result);
}
