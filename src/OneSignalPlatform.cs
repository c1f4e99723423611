/*
 * Contract a platform-specific implementation fulfils for push notifications: registration, tags,
 * subscription, posting and location prompting.
 */
using System.Collections.Generic;

/// <summary>
/// Platform specific push notification bridge.
/// </summary>
public interface OneSignalPlatform
{
    void SetLogLevel(OneSignal.LOG_LEVEL logLevel, OneSignal.LOG_LEVEL visualLevel);
    void RegisterForPushNotifications();
    void SendTag(string tagName, string tagValue);
    void SendTags(IDictionary<string, string> tags);
    /// <summary>
    /// Returns void, so any tag values cannot come back through this call's return value.
    /// </summary>
    void GetTags();
    void DeleteTag(string key);
    void DeleteTags(IList<string> keys);
    void IdsAvailable();
    void SetSubscription(bool enable);
    void PostNotification(Dictionary<string, object> data);
    void SyncHashedEmail(string email);
    void PromptLocation();
}
