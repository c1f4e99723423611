using System;

namespace BestHTTP.Statistics
{
    /// <summary>
    /// Flags to let you specify what informations need to be gathered when a new <see cref="BestHTTP.Statistics.StatisticsData"/> is created.
    /// </summary>
    [Flags]
    public enum StatisticsQueryFlags : byte
    {
        /// <summary>
        /// Open connections will be added to the <see cref="BestHTTP.Statistics.StatisticsData"/> result.
        /// </summary>
        Connections = 0x01,

        /// <summary>
        /// Cached informations will be added to the <see cref="BestHTTP.Statistics.StatisticsData"/> result.
        /// </summary>
        Cache = 0x02,

        /// <summary>
        /// Cookie informations will be added to the <see cref="BestHTTP.Statistics.StatisticsData"/> result.
        /// </summary>
        Cookies = 0x04,

        /// <summary>
        /// Every informations will be added to the <see cref="BestHTTP.Statistics.StatisticsData"/> result.
        /// </summary>
        All = 0xFF
    };
}
