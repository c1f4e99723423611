using System;

namespace BestHTTP.Extensions
{
    /// <summary>
    /// Receives periodic updates with the time elapsed since the last one.
    /// </summary>
    public interface IHeartbeat
    {
        /// <summary>
        /// Each dif covers only one tick; sum them to measure longer intervals.
        /// </summary>
        void OnHeartbeatUpdate(TimeSpan dif);
    }
}
