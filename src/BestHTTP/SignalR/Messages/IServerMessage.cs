/*
 * Server messages report their type and fill themselves from parsed data.
 */
using System;

namespace BestHTTP.SignalR.Messages
{
    public interface IServerMessage
    {
        MessageTypes Type { get; }

        void Parse(object data);
    }
}
