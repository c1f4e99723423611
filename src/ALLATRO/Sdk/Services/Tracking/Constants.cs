namespace ALLATRO.Sdk.Services.Tracking
{
    /// <summary>
    /// Endpoints, routes and PlayerPrefs keys shared by the tracking code.
    /// </summary>
    public class Constants
    {
        public const string SDK_VERSION = "2.0.9";
        public const string SERVER_SANDBOX_URL = "http://sandbox-api.example/";
        public const string SERVER_RELEASE_URL = "https://api.example/";
        // The tracking posts' base address: TRACKING_ADDRESS, else the SDK server (SdkManager.serverAddress).
        public static string trackingAddress = System.Environment.GetEnvironmentVariable("TRACKING_ADDRESS");

        public const string GET_UTM_SANDBOX_API_URL_IOS = "http://sandbox-api.example:8200/test.html";
        public const string GET_UTM_RELEASE_API_URL_IOS = "https://onelink.example/index.html";

        public const string NOTIFICATION_EVENT_SANDBOX_URL = "http://203.0.113.10:8182/";
        public const string NOTIFICATION_EVENT_PRODUCTION_URL = "https://push.example/";


        /// <summary>
        /// Appended to the base URLs, which therefore end in a slash.
        /// </summary>
        public const string TRACKING_EVENT_ROUTE = "sdk/app/activity";
        public const string NOTIFICATION_EVENT_ROUTE = "pushnoti/push-notice/comfirm-notice-reveive";
        

        // Account name in Player Prefs
        public const string CACHE_ACCOUNT_NAME_KEY = "ALLATRO.Sdk.Tracking_AccountName";
        // Account id in Player Prefs
        public const string CACHE_ACCOUNT_ID_KEY = "ALLATRO.Sdk.Tracking_AccountId";
        // UTM in Player Prefs
        public const string CACHE_INSTALL_REFERRER_KEY = "ALLATRO.Sdk.Tracking_Utm";
        // Device Token in Player Prefs
        public const string CACHE_DEVICE_TOKEN_KEY = "ALLATRO.Sdk.Tracking_DeviceToken";
        // Ads Id in Player Prefs
        public const string CACHE_ADS_ID_KEY = "ALLATRO.Sdk.Tracking_AdsId";
        // Number open game in Player Prefs
        public const string NUMBER_OPEN_KEY = "ALLATRO.Sdk.Tracking_NumberOpen";

        /// <summary>
        /// Header names set on every tracking request by RequestHelper.
        /// </summary>
        public const string CLIENT_ID_HEADER = "client_id";
        public const string CONTENT_TYPE_HEADER = "Content-Type";
        public const string CONTENT_LENGTH_HEADER = "Content-Length";
        public const string PAYMENT_TYPE_EXTEND = "GAME_PAYMENT_UPDATE";
        public const string NOTIFICATION_CLICKED = "CLICKED";
    }
}
