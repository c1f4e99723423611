/*
 * Callback for a transport moving from an old state to a new one.
 */
using BestHTTP;
using BestHTTP.SignalR.Transports;

namespace BestHTTP.SignalR.Transports
{
    public delegate void OnTransportStateChangedDelegate(TransportBase transport, TransportStates oldState, TransportStates newState);
}
