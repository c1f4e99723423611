/*
 * Collects device, install-source and push identifiers for tracking. The constructor fills the
 * hardware and OS fields at once and loads the cached UTM, push token and ads id from PlayerPrefs,
 * with fallbacks. It then starts native, OneSignal and ads-id lookups whose callbacks may later
 * overwrite those values and cache them again. Init separately starts the Facebook SDK, so its app
 * link can supply a UTM when none is stored yet.
 */
using Facebook.Unity;
using ALLATRO.Sdk.Utils;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Tracking
{
    public class DeviceInfo
    {
        public DeviceType deviceType
        {
            get;
            private set;
        }

        public string deviceModel
        {
            get;
            private set;
        }

        public string manufacturer
        {
            get;
            private set;
        }

        public string screenResolution
        {
            get;
            private set;
        }

        public string operatingSystem
        {
            get;
            private set;
        }

        public string operatingSystemVersion
        {
            get;
            private set;
        }

        public string utm
        {
            get;
            private set;
        }

        public string deviceToken
        {
            get;
            private set;
        }

        public string adsId
        {
            get;
            private set;
        }

        public bool isSandbox
        {
            get;
            private set;
        }

        public string gameVersion
        {
            get;
            private set;
        }


        public DeviceInfo(string oneSignalAppId, bool isSandbox, string gameVersion)
        {
            this.isSandbox = isSandbox;
            this.gameVersion = gameVersion;
            deviceType = Utils.GetDeviceType();
            deviceModel = SystemInfo.deviceModel;
            manufacturer = DeviceInfoUtils.GetDeviceManufacturer();
            // Height comes first: a screen 1080 wide and 1920 tall gives "1920x1080".
            screenResolution = Screen.height + "x" + Screen.width;
            operatingSystem = DeviceInfoUtils.GetOperatingSystem();
            operatingSystemVersion = DeviceInfoUtils.GetOperatingSystemVersion();
            TryGetUtm();
            TryGetDeviceToken(oneSignalAppId);
            TryGetAdsId();
            NativeHelper.CacheDataToNative(deviceModel, manufacturer, operatingSystemVersion, gameVersion);
        }

        public void Init()
        {
            if (!FB.IsInitialized)
            {
                // When the SDK is not yet initialized, the app-link work waits for FB.Init's
                // completion callback; otherwise it runs at once.
                FB.Init(() =>
                {
                    OnInitFacebook();

                });
            }
            else
            {
                OnInitFacebook();
            }

        }

        void TryGetUtm()
        {
            utm = PlayerPrefs.GetString(Constants.CACHE_INSTALL_REFERRER_KEY, string.Empty);
            // The cached value is set first, so utm holds the stored referrer before the native
            // helper, which receives this instance, does anything.
            NativeHelper.GetUtm(this);
        }

        void TryGetDeviceToken(string oneSignalAppId)
        {
            // The cached token wins; when none is cached, deviceToken starts from the device id
            // until OneSignal supplies a token.
            string countDecvice = PlayerPrefs.GetString(Constants.CACHE_DEVICE_TOKEN_KEY, string.Empty);
            if (!string.IsNullOrEmpty(countDecvice))
            {
                deviceToken = countDecvice;
            }
            else
            {
                deviceToken = DeviceInfoUtils.GetDeviceId();
            }

            OneSignal.SetLogLevel(OneSignal.LOG_LEVEL.VERBOSE, OneSignal.LOG_LEVEL.NONE);
            OneSignal.StartInit(oneSignalAppId)
                .InFocusDisplaying(OneSignal.OSInFocusDisplayOption.Notification)
                .EndInit();
            // This callback fires later; only a non-empty token replaces the current one, and it
            // is then cached in PlayerPrefs, where the next construction reads it, and passed to
            // native code.
            OneSignal.IdsAvailable((playerID, token) =>
            {
                if (!string.IsNullOrEmpty(token))
                {
                    deviceToken = token;
                    PlayerPrefs.SetString(Constants.CACHE_DEVICE_TOKEN_KEY, token);
                    NativeHelper.CacheDeviceToken(token);
                }
            });
        }

        void TryGetAdsId()
        {
            // Same pattern as the device token: the cached ads id comes first, else the device id,
            // then an asynchronous lookup replaces and caches only a non-empty result.
            string countAdsId = PlayerPrefs.GetString(Constants.CACHE_ADS_ID_KEY, string.Empty);
            if (!string.IsNullOrEmpty(countAdsId))
            {
                adsId = countAdsId;
            }
            else
            {
                adsId = DeviceInfoUtils.GetDeviceId();
            }

            DeviceInfoUtils.StartGetAdsId((id) =>
            {
                if (!string.IsNullOrEmpty(id))
                {
                    adsId = id;
                    PlayerPrefs.SetString(Constants.CACHE_ADS_ID_KEY, id);
                    NativeHelper.CacheAdsId(adsId);
                }
            }
            );
        }

        public void SetUtm(string urlReceived)
        {
            if (!string.IsNullOrEmpty(urlReceived))
            {
                // The UTM is the text after the last "cookie="; for "a?cookie=xyz" the split gives
                // ["a?", "xyz"] and "xyz" is kept, while a string without the marker is kept
                // whole.
                string[] strValues = urlReceived.Split(new string[] { "cookie=" }, System.StringSplitOptions.None);
                if (strValues.Length > 0)
                {
                    string tempUtm = strValues[strValues.Length - 1];
                    // Only the first UTM is stored: an existing value, or the literal strings
                    // "undefined" and "null", block the save.
                    if (string.IsNullOrEmpty(utm) && tempUtm != "undefined" && tempUtm != "null")
                    {
                        SaveUtm(tempUtm);
                    }
                }
            }

        }

        public void SaveUtm(string newUtm)
        {
            // Unlike SetUtm and the app-link path, this overwrites an existing UTM; only null or
            // empty input is ignored.
            if (!string.IsNullOrEmpty(newUtm))
            {
                utm = newUtm;
                PlayerPrefs.SetString(Constants.CACHE_INSTALL_REFERRER_KEY, newUtm);
            }
        }

        void OnInitFacebook()
        {
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
                FB.GetAppLink(result =>
                {
                    if (!string.IsNullOrEmpty(result.Url))
                    {
                        // The app-link URL is saved as the UTM only when no UTM is stored yet.
                        if (string.IsNullOrEmpty(utm))
                        {
                            SaveUtm(result.Url);
                        }
                    }
                });
            }
            else
            {
            }
        }
    }
}
