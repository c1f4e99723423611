/*
 * Exposes the tracking API as a Unity component and forwards each call to a G2Tracker. Start keeps
 * the first instance that runs it as a singleton that survives scene loads, registers it with
 * SdkManager, picks the sandbox or production key as client id, builds the tracker and starts the
 * session. Any later copy destroys its own GameObject. The tracker is created only in the kept
 * instance's Start, so the public methods rely on Start having run. Quitting the application stops
 * the session, which sends a close event.
 */
using UnityEngine;

using ALLATRO.Sdk.Services.Interfaces;

using ALLATRO.Sdk.Services.Manager;
using Object = UnityEngine.Object;


namespace ALLATRO.Sdk.Services.Tracking
{
    public class TrackingManager : MonoBehaviour, ITrackingManager, IG2Service
    {
        /// <summary>
        /// Holds the first component to run Start.
        /// </summary>
        private static TrackingManager instance;

        /// <summary>
        /// Keys are set in the inspector; SdkManager.IsSandbox decides which one becomes the client
        /// id.
        /// </summary>
        public string sandBoxKey;
        public string productionKey;
        public string oneSignalAppId;
        public string gameVersion;

        private G2Tracker g2Tracker;

        private void Start()
        {
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
                SdkManager.Instance.RegisterService(ServiceType.TRACKING, this);
				var clientId = SdkManager.IsSandbox() ? sandBoxKey : productionKey;
                g2Tracker = new G2Tracker(clientId, oneSignalAppId, gameVersion, SdkManager.IsSandbox());
                // The method name passed here matches the private handler
                // OnReceiveUtmFromiOSNative below.
                NativeHelper.Init(clientId, gameObject.name, "OnReceiveUtmFromiOSNative");
                StartSession();
            }
            else if (this != instance)
            {
                // Destroying a duplicate also runs its OnDestroy, so it calls UnregisterService
                // too.
                Destroy(gameObject);
            }
        }
	    private void OnDestroy()
	    {
		    SdkManager.Instance.UnregisterService(ServiceType.TRACKING, this);
	    }
        private void OnApplicationQuit()
        {
            // Quitting triggers the tracker's close event.
            StopSession();
        }

        #region G2Tracking

        public void StartSession()
        {
            g2Tracker.StartSession();
        }

        public void StopSession()
        {
            g2Tracker.StopSession();
        }

        public void SetAccount(string accountName, long accountId)
        {
            g2Tracker.SetAccount(accountName, accountId);
        }

        public void LogScreen(string screen)
        {
            g2Tracker.LogScreen(screen);
        }

        public void LogOpenAppEvent()
        {
            g2Tracker.LogOpenAppEvent();
        }
        public void LogLoginEvent(AuthenticationProvider provider, string eventAction, string eventLabel)
        {
            g2Tracker.LogLoginEvent(provider, eventAction, eventLabel);
        }

        public void LogPaymentEvent(string transactionId, string store, float revenue, string currencyCode)
        {
            g2Tracker.LogPaymentEvent(transactionId, store, revenue, currencyCode);
        }

        public void LogEvent(ActivityType activityType, string eventCategory, string eventAction, string eventLabel, long value = 0)
        {
            g2Tracker.LogEvent(activityType, eventCategory, eventAction, eventLabel, value);
        }

        /// <summary>
        /// Hands the received URL to the tracker, which stores it as the utm value.
        /// </summary>
        private void OnReceiveUtmFromiOSNative(string urlReceived)
        {
            g2Tracker.OnReceiveUtmFromiOSNative(urlReceived);
        }
        #endregion
    }


}
