/*
 * Forwards session, screen, event and transaction calls to the Google Analytics v4 singleton,
 * looking it up on every call and skipping the call when no instance exists.
 */
using UnityEngine;

namespace ALLATRO.Sdk.Services.Tracking
{
    public class GAHelper : IAnalyticsHelper
    {
        public void StartSession()
        {
            var gav4 = GoogleAnalyticsV4.getInstance();
            if (gav4 != null)
            {
                gav4.StartSession();
            }
        }

        public void StopSession()
        {

            var gav4 = GoogleAnalyticsV4.getInstance();
            if (gav4 != null)
            {
                gav4.StopSession();
            }
        }

        public void LogScreen(string screen)
        {
            var gav4 = GoogleAnalyticsV4.getInstance();
            if (gav4 != null)
            {
                gav4.LogScreen(screen);
            }
        }

        public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value = 0)
        {
            // Maps the four arguments one-to-one onto the event hit's category, action, label and
            // value.
            EventHitBuilder builder = new EventHitBuilder()
                .SetEventCategory(eventCategory)
                .SetEventAction(eventAction)
                .SetEventLabel(eventLabel)
                .SetEventValue(value);
            var gav4 = GoogleAnalyticsV4.getInstance();
            if (gav4 != null)
            {
                gav4.LogEvent(builder);
            }
        }

        public void LogTransaction(string transactionId, string store, float revenue, string currencyCode)
        {
            // The store name goes in as the transaction's affiliation; the id, revenue and
            // currency code map directly.
            TransactionHitBuilder builder = new TransactionHitBuilder();
            builder.SetTransactionID(transactionId);
            builder.SetAffiliation(store);
            builder.SetRevenue(revenue);
            builder.SetCurrencyCode(currencyCode);

            var gav4 = GoogleAnalyticsV4.getInstance();
            if (gav4 != null)
            {
                gav4.LogTransaction(builder);
            }
        }
    }
}
