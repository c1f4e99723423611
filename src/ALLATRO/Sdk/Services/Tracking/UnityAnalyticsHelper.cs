/*
 * An IAnalyticsHelper whose five interface methods have empty bodies, so any call through it
 * returns at once with no effect; its constructor creates a dictionary of string keys to object
 * values.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

namespace ALLATRO.Sdk.Services.Tracking
{
    public class UnityAnalyticsHelper : IAnalyticsHelper
    {
        private Dictionary<string, object> customEventData;

        public UnityAnalyticsHelper()
        {
            customEventData = new Dictionary<string, object>();
        }

        public void StartSession()
        {
        }

        public void StopSession()
        {
        }

        public void LogScreen(string screen)
        {
        }

        public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value = 0)
        {
        }

        public void LogTransaction(string transactionId, string store, float revenue, string currencyCode)
        {
        }
    }
}
