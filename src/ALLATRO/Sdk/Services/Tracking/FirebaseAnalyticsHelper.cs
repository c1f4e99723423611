/*
 * Sends screens and events to Firebase Analytics, turning each event into a single name built from
 * its category, action and label; the session and transaction methods do nothing here.
 */
using Firebase.Analytics;
using System.Text.RegularExpressions;

namespace ALLATRO.Sdk.Services.Tracking
{
    public class FirebaseAnalyticsHelper : IAnalyticsHelper
    {
        private Regex regex = new Regex("[^a-zA-Z0-9]");
        public FirebaseAnalyticsHelper()
        {
        }

        public void StartSession()
        {
            
        }

        public void StopSession()
        {
            
        }

        public void LogScreen(string screen)
        {
            FirebaseAnalytics.SetCurrentScreen(screen, screen);
        }

        public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value = 0)
        {
            // Non-alphanumeric characters are removed from each part before the parts are joined
            // with underscores: ("Screen", "Main menu", "Click play") becomes
            // "Screen_Mainmenu_Clickplay".
            string fullEvent = string.Format("{0}_{1}_{2}", regex.Replace(eventCategory, string.Empty), regex.Replace(eventAction, string.Empty), regex.Replace(eventLabel, string.Empty));
            FirebaseAnalytics.LogEvent(fullEvent);
        }

        public void LogTransaction(string transactionId, string store, float revenue, string currencyCode)
        {
        }
    }
}
