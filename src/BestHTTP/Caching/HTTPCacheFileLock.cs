/*
 * Gives each cache Uri its own lock object for callers to lock on around work on that entry. A
 * single static SyncRoot guards the dictionary. Acquire creates the object on first request,
 * Remove drops it, and Clear forgets all of them.
 */
using System;
using System.Collections.Generic;

namespace BestHTTP.Caching
{
    internal sealed class HTTPCacheFileLock
    {
        private static Dictionary<System.Uri, object> FileLocks = new Dictionary<System.Uri, object>();
        private static object SyncRoot = new object();

        internal static object Acquire(System.Uri uri)
        {
            lock (SyncRoot)
            {
                object result;

                // After Remove or Clear, the next Acquire for the same Uri makes a new object that
                // does not exclude holders of the old one.
                if (!FileLocks.TryGetValue(uri, out result))
                    FileLocks.Add(uri, result = new object());

                return result;
            }
        }

        internal static void Remove(System.Uri uri)
        {
            lock (SyncRoot)
                if (FileLocks.ContainsKey(uri))
                    FileLocks.Remove(uri);
        }

        internal static void Clear()
        {
            lock (SyncRoot)
                FileLocks.Clear();
        }
    }
}
