/*
 * Measures ping round-trip latency. GetNewPingId takes an id from a pool, RecordPing stamps that
 * id's send time, and RecordPong reads the id byte from the reply. RecordPong then turns the
 * elapsed time into milliseconds, frees the id and folds the value into a moving average over the
 * last NumberPingSamples replies. The pending-ping dictionary and the id pool are shared by these
 * calls, which a ping goes through in that order.
 */
namespace UnifiedNetwork
{
    using System;
    using System.Collections.Generic;

    public class PingHistoryManager 
    {
        Dictionary<byte, DateTime> pingHistory;
        IdPool idPool;
        Queue<double> pingSamples;
        ConnectorOptions options;

        public PingHistoryManager(ConnectorOptions options)
        {
            this.options = options;
            pingHistory = new Dictionary<byte, DateTime>();
            idPool = new IdPool(20);
            pingSamples = new Queue<double>(options.NumberPingSamples);
            Reset();
        }


        // -- Properties ----------------------------------

        public double averageLatency { get; private set; }
        public double latestLatency { get; private set; }


        // -- Public methods ------------------------------

        public void Reset()
        {
            pingSamples.Clear();
            averageLatency = 0;
            latestLatency = 0;
        }

        public int GetNewPingId()
        {
            int newId = idPool.GetId();

            // When GetId returns -1, the pool restarts and all pending send times are dropped, so
            // replies to those older pings are ignored.
            if (newId == -1)
            {
                idPool.Reset();
                newId = idPool.GetId();
                pingHistory.Clear();
            }

            return newId;
        }

        public void RecordPing(byte pingId)
        {
            DateTime sentTime = DateTime.Now;
            // Add throws if this id is already pending.
            pingHistory.Add(pingId, sentTime);
        }

        public void RecordPong(Message message)
        {
            DateTime time = DateTime.Now;
            byte id = message.buffer.GetByte();

            // A pong whose id is unknown or already answered changes nothing.
            if (pingHistory.TryGetValue(id, out DateTime ping))
            {
                // A ping sent at 10.000 s and answered at 10.045 s gives 45 ms.
                latestLatency = (time - ping).TotalMilliseconds;
                idPool.PutId(id);
                pingHistory.Remove(id);

                CalculateAverageLatency(latestLatency);
            }
            else 
            {
            }
        }


        // -- Private methods -----------------------------

        private void CalculateAverageLatency(double latency)
        {
            // Drops the oldest sample so the window never exceeds NumberPingSamples.
            if (pingSamples.Count >= options.NumberPingSamples)
            {
                pingSamples.Dequeue();
            }

            pingSamples.Enqueue(latency);

            double totalLatency = 0;

            foreach (double sample in pingSamples)
            {
                totalLatency += sample;
            }

            // Samples 20, 30 and 40 give 30. Count is at least one because a sample was just
            // enqueued.
            averageLatency = totalLatency / pingSamples.Count;
        }
    }
}
