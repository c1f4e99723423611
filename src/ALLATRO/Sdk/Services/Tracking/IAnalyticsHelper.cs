// One analytics back end of the tracker: the calls AnalyticsController fans out.
namespace ALLATRO.Sdk.Services.Tracking
{
    public interface IAnalyticsHelper
    {
        void StartSession();

        void StopSession();

        void LogScreen(string screen);

        void LogEvent(string eventCategory, string eventAction, string eventLabel, long value = 0);

        void LogTransaction(string transactionId, string store, float revenue, string currencyCode);
    }
}
