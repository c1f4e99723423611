using System;

namespace BestHTTP.Caching
{
    /// <summary>
    /// Holds cache maintanance information.
    /// </summary>
    public sealed class HTTPCacheMaintananceParams
    {
        /// <summary>
        /// Entities older than this parameter's hold information will be deleted. If it holds Zero the no time limitation in effect.
        /// </summary>
        public TimeSpan DeleteOlder { get; private set; }

        /// <summary>
        /// Maximum size of the cache folder in bytes.
        /// </summary>
        public UInt64 MaxCacheSize { get; private set; }

        /// <summary>
        /// Both values are stored as given. A zero DeleteOlder means no age limit. MaxCacheSize is
        /// unsigned, so it cannot be negative.
        /// </summary>
        public HTTPCacheMaintananceParams(TimeSpan deleteOlder, UInt64 maxCacheSize)
        {
            this.DeleteOlder = deleteOlder;
            this.MaxCacheSize = maxCacheSize;
        }
    }
}
