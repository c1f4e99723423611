/*
 * Turns game activity into tracking events: each public log call goes to an analytics helper and,
 * through the private LogEvent, becomes a JSON payload of event, account and device fields posted
 * by a request helper. The constructor builds the device, account, request and analytics objects
 * from the client id, push app id, version and sandbox flag. StartSession starts the analytics
 * session and calls deviceInfo.Init, and every server payload reads its device fields from that
 * object. SetAccount fills the account fields used by later events. LogOpenAppEvent keeps a launch
 * counter in PlayerPrefs and also reports launches that came from a push notification.
 */
using System.Collections.Generic;
using ALLATRO.Sdk.Services.Interfaces;
using Newtonsoft.Json;
using UnityEngine;


namespace ALLATRO.Sdk.Services.Tracking
{
	public class G2Tracker
	{
		/// <summary>
		/// Sent as "clientId" in every payload and also handed to the request helper.
		/// </summary>
		private string clientId;
		private DeviceInfo deviceInfo;
		private AccountInfo accountInfo;

		private RequestHelper requestHelper;

		private IAnalyticsHelper analyticsController;

		/// <summary>
		/// The push app id, version and sandbox flag go to DeviceInfo; the sandbox flag also goes
		/// to RequestHelper.
		/// </summary>
		public G2Tracker(string clientId, string oneSignalAppId, string version, bool isSandbox)
		{
			this.clientId = clientId;
			deviceInfo = new DeviceInfo(oneSignalAppId, isSandbox, version);
			accountInfo = new AccountInfo();
			requestHelper = new RequestHelper(clientId, isSandbox);
			analyticsController = new AnalyticsController();
		}
        public void StartSession()
        {
            analyticsController.StartSession();
            deviceInfo.Init();
        }

        public void StopSession()
        {
            analyticsController.StopSession();
            // The close event always carries value 0 and the category "Close " plus the operating
            // system name.
            LogEvent(ActivityType.CLOSE_APP, "Close " + deviceInfo.operatingSystem, deviceInfo.operatingSystemVersion, deviceInfo.screenResolution, 0);

        }

        public void SetAccount(string accountName, long accountId)
        {
            // The stored name and id go into every later payload except INSTALLED ones, and into
            // the notification click payload.
            accountInfo.SaveAccount(accountName, accountId);
        }

        public void LogScreen(string screen)
        {
            analyticsController.LogScreen(screen);
            // Action and label are empty and value is 0, so the server payload carries only
            // "Screen " plus the screen name.
            LogEvent(ActivityType.OTHER, "Screen " + screen, string.Empty, string.Empty, 0);
        }

        public void LogOpenAppEvent()
        {
            // The counter lives in PlayerPrefs under a fixed key, so it survives restarts; it
            // reads 0 when the key is absent.
            var numberOpen = PlayerPrefs.GetInt("ALLATRO.Sdk.Tracking_NumberOpen", 0);
            // On first launch the counter becomes 1 and FIRST_OPEN is sent with value 0; on later
            // launches it is incremented and sent with OPEN_APP, so a stored 3 logs 4 and stores
            // 4.
            if (numberOpen == 0)
            {
                numberOpen = 1;
                LogEvent(ActivityType.FIRST_OPEN, "First open " + deviceInfo.operatingSystem,
                    deviceInfo.operatingSystemVersion, deviceInfo.screenResolution);
            }
            else
            {
                numberOpen++;

                LogEvent(ActivityType.OPEN_APP, "Open " + deviceInfo.operatingSystem, deviceInfo.operatingSystemVersion,
                    deviceInfo.screenResolution, numberOpen);
            }
            PlayerPrefs.SetInt("ALLATRO.Sdk.Tracking_NumberOpen", numberOpen);
            // INSTALLED is sent on every call, after the open event, and its payload leaves out
            // the account fields.
            LogEvent(ActivityType.INSTALLED, "Install " + deviceInfo.operatingSystem, deviceInfo.operatingSystemVersion,
                deviceInfo.screenResolution);
            // The notification check runs last, after the counter is saved.
            HandleOnStartFromNotification();
        }
        /// <summary>
        /// GAME_CENTER and SYSTEM keep the LOGIN_VTC default. The category is "Login " plus
        /// the enum name, for example "Login GOOGLE".
        /// </summary>
        public void LogLoginEvent(AuthenticationProvider provider, string eventAction, string eventLabel)
        {
            ActivityType activityType = ActivityType.LOGIN_VTC;
            // Any provider without a case here also keeps LOGIN_VTC.
            switch (provider)
            {
                case AuthenticationProvider.GOOGLE:
                    activityType = ActivityType.LOGIN_GOOGLE;
                    break;
                case AuthenticationProvider.GAME_CENTER:
                    break;

                case AuthenticationProvider.FACEBOOK:
                    activityType = ActivityType.LOGIN_FB;
                    break;

                case AuthenticationProvider.SYSTEM:
                    break;
            }
            LogEvent(activityType, "Login " + provider, eventAction, eventLabel);
        }

        public void LogPaymentEvent(string transactionId, string store, float revenue, string currencyCode)
        {
            analyticsController.LogTransaction(transactionId, store, revenue, currencyCode);
            // This goes straight to the private overload, so analytics gets only LogTransaction
            // with the full float, while the server gets the revenue cut toward zero, e.g. 4.99
            // becomes 4.
            LogEvent(ActivityType.OTHER, "GAME_PAYMENT_UPDATE", (long)revenue);
        }


        /// <summary>
        /// Analytics receives category, action, label and value, but the server payload gets only
        /// the activity type, the category and the value; action and label are not sent to it.
        /// </summary>
        public void LogEvent(ActivityType activityType, string eventCategory, string eventAction, string eventLabel, long value = 0)
        {
            analyticsController.LogEvent(eventCategory, eventAction, eventLabel, value);
            LogEvent(activityType, eventCategory, value);
        }






        /// <summary>
        /// The parameter named eventLabel gets the category from every caller in this class and is
        /// sent as "activityTypeExtend".
        /// </summary>
        private void LogEvent(ActivityType activityType, string eventLabel, long value)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("activityType", (int)activityType);
            param.Add("activityTypeExtend", eventLabel);
            param.Add("amount", value);
            // INSTALLED payloads omit accountName and accountId.
            if (activityType != ActivityType.INSTALLED)
            {
                param.Add("accountName", accountInfo.accountName);
                // The account id is sent as a string, not a number.
                param.Add("accountId", accountInfo.accountId.ToString());
            }
            param.Add("manufacture", deviceInfo.manufacturer);
            param.Add("modelName", deviceInfo.deviceModel);
            param.Add("operatingSystem", deviceInfo.operatingSystem);
            param.Add("operatingSystemVersion", deviceInfo.operatingSystemVersion);
            param.Add("utm", deviceInfo.utm);
            param.Add("clientId", clientId);
            // Enum values are sent as their integer codes.
            param.Add("deviceType", (int)deviceInfo.deviceType);
            param.Add("deviceToken", deviceInfo.deviceToken);
            param.Add("adsId", deviceInfo.adsId);
            param.Add("version", deviceInfo.gameVersion);
            param.Add("screenResolution", deviceInfo.screenResolution);
            // The dictionary becomes a flat JSON object that MakeApiCall receives as a string.
            var data = JsonConvert.SerializeObject(param);
            requestHelper.MakeApiCall(data);
        }

        #region Push notification
        /// <summary>
        /// Runs only when the native flag says the app started from a notification, and then posts
        /// a "CLICKED" payload through MakeNotificationEventCall rather than MakeApiCall.
        /// </summary>
        private void HandleOnStartFromNotification()
        {
            if (NativeHelper.IsStartFromNotification())
            {
                // The time is the native value when it can be read, otherwise the current Unix
                // time in seconds.
                var time = NativeHelper.GetNotificationTime();
                var noticeId = NativeHelper.GetNoticeId();
                // This payload uses "gameVersion" instead of "version" and adds a fixed
                // "sdkVersion" string.
                Dictionary<string, object> param = new Dictionary<string, object>()
                {
                    {"accountName", accountInfo.accountName},
                    {"accountId", accountInfo.accountId.ToString()},
                    {"manufacture", deviceInfo.manufacturer},
                    {"modelName", deviceInfo.deviceModel},
                    {"operatingSystem", deviceInfo.operatingSystem},
                    {"operatingSystemVersion", deviceInfo.operatingSystemVersion},
                    {"clientId", clientId},
                    {"deviceType", (int)deviceInfo.deviceType},
                    {"deviceToken", deviceInfo.deviceToken},
                    {"adsId", deviceInfo.adsId},
                    {"gameVersion", deviceInfo.gameVersion},
                    {"sdkVersion", "2.0.9"},
                    {"time", time},
                    {"noticeId", noticeId},
                    {"type", "CLICKED"},
                };
                var data = JsonConvert.SerializeObject(param);
                requestHelper.MakeNotificationEventCall(data);
            }
            else
            {
            }
        }
        #endregion

        /// <summary>
        /// The URL goes into deviceInfo, whose utm field every later payload reads.
        /// </summary>
        public void OnReceiveUtmFromiOSNative(string urlReceived)
        {
            deviceInfo.SetUtm(urlReceived);
        }
    }
}
