/*
 * Passes each analytics call to a fixed list of helpers, Google Analytics first and then Firebase.
 * Because it implements the same IAnalyticsHelper interface, callers can treat the whole list as a
 * single helper.
 */
using System.Collections.Generic;
using System;

namespace ALLATRO.Sdk.Services.Tracking
{
    public class AnalyticsController : IAnalyticsHelper
    {
        /// <summary>
        /// The list is filled once in the constructor, and its order sets the order in which each
        /// call reaches the helpers.
        /// </summary>
        private List<IAnalyticsHelper> analyticsHelpers;
        public AnalyticsController()
        {
            analyticsHelpers = new List<IAnalyticsHelper>();
            analyticsHelpers.Add(new GAHelper());
            analyticsHelpers.Add(new FirebaseAnalyticsHelper());
        }

        public void StartSession()
        {
            for (int i = 0; i < analyticsHelpers.Count; ++i)
            {
                // Each helper call has its own try block, so an exception from one helper is
                // discarded and the rest still receive the call; every method below repeats this
                // pattern.
                try
                {
                    analyticsHelpers[i].StartSession();
                }
                catch (Exception ex)
                { }
            }
        }

        public void StopSession()
        {
            for (int i = 0; i < analyticsHelpers.Count; ++i)
            {
                try
                {
                    analyticsHelpers[i].StopSession();
                }
                catch (Exception ex)
                { }
            }
        }

        public void LogScreen(string screen)
        {
            for (int i = 0; i < analyticsHelpers.Count; ++i)
            {
                try
                {
                    analyticsHelpers[i].LogScreen(screen);
                }
                catch (Exception ex)
                { }
            }
        }

        public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value = 0)
        {
            for (int i = 0; i < analyticsHelpers.Count; ++i)
            {
                try
                {
                    // The value argument is forwarded to each helper.
                    analyticsHelpers[i].LogEvent(eventCategory, eventAction, eventLabel, value);
                }
                catch (Exception ex)
                { }
            }
        }

        /// <summary>
        /// revenue and currencyCode pass through unchanged; of the two helpers here, only the
        /// Google Analytics one records transactions.
        /// </summary>
        public void LogTransaction(string transactionId, string store, float revenue, string currencyCode)
        {
            for (int i = 0; i < analyticsHelpers.Count; ++i)
            {
                try
                {
                    analyticsHelpers[i].LogTransaction(transactionId, store, revenue, currencyCode);
                }
                catch (Exception ex)
                { }
            }
        }
    }
}
