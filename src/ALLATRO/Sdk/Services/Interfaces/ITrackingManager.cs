/*
 * Contract for analytics tracking. A session is started and stopped, an account name and id are
 * attached, and the caller logs screens, app opens, logins, payments and generic events. Login
 * events reuse AuthenticationProvider. Generic events take an ActivityType plus category, action,
 * label and an optional value that defaults to zero.
 */
namespace ALLATRO.Sdk.Services.Interfaces
{
    /// <summary>
    /// This is separate from the DeviceOs in ALLATRO.Sdk.Authentication, which has no WEB value.
    /// </summary>
    public enum DeviceOs
    {
        NONE,
        ANDROID,
        IOS,
        WEB
    }

    /// <summary>
    /// Categories passed to LogEvent; OTHER is zero and so the default.
    /// </summary>
    public enum ActivityType
    {
        OTHER,
        FIRST_OPEN,
        OPEN_APP,
        CLOSE_APP,
        APP_CRASH,
        CLICK,
        PAYMENT,
        INSTALLED,
        LOGIN_VTC,
        LOGIN_GOOGLE,
        LOGIN_FB,
    }

    public interface ITrackingManager : IG2Service
    {
        void StartSession();

        void StopSession();

        void SetAccount(string accountName, long accountId);

        void LogScreen(string screen);

        void LogOpenAppEvent();

        void LogLoginEvent(AuthenticationProvider provider, string eventAction, string eventLabel);

        void LogPaymentEvent(string transactionId, string store, float revenue, string currencyCode);

        void LogEvent(ActivityType activityType, string eventCategory, string eventAction, string eventLabel, long value = 0);
    }
}
