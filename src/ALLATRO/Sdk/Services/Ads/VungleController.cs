using UnityEngine;

namespace ALLATRO.Sdk.Services.Ads
{
    /// <summary>
    /// Wraps the Vungle SDK: initialises it on Awake with per-platform keys and relays its events
    /// to adsManager.
    /// </summary>
    public class VungleController : MonoBehaviour
    {
        public AdManager adsManager;

        public string androidKey;
        public string iosKey;
        public string windowsKey;

        private bool adPlayable;
        private int lastRewardValue;

        void Awake()
        {
            Vungle.init(androidKey, iosKey, windowsKey);

            initializeEventHandlers();
        }

        /// <summary>
        /// Forwards app pause and resume to the SDK so ad playback follows the app's lifecycle.
        /// </summary>
        void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                Vungle.onPause();
            }
            else
            {
                Vungle.onResume();
            }
        }

        public void ShowAd(bool isRewardAd, int rewardValue)
        {
            lastRewardValue = rewardValue;
            // Stored before playing so the finished handler can pay it. A later ShowAd before that
            // event overwrites it.
            Vungle.playAd(isRewardAd, string.Empty, 6);
        }

        /// <summary>
        /// Reflects the most recent adPlayableEvent and stays false until the SDK reports one.
        /// </summary>
        public bool IsAdReady()
        {
            return adPlayable;
        }

        #region Event Handler Initializer

        private void initializeEventHandlers()
        {
            Vungle.onAdStartedEvent += () =>
            {
                if (adsManager.onOpening != null)
                {
                    adsManager.onOpening();
                }
            };

            // A call-to-action click reports leaving the app; otherwise the ad reports closed. The
            // reward is checked separately, so a completed view pays even when the ad was clicked.
            Vungle.onAdFinishedEvent += (args) =>
            {
                if (args.WasCallToActionClicked)
                {
                    if (adsManager.onLeavingApplication != null)
                    {
                        adsManager.onLeavingApplication();
                    }
                }
                else
                {
                    if (adsManager.onClosed != null)
                    {
                        adsManager.onClosed();
                    }
                }

                if (args.IsCompletedView)
                {
                    if (adsManager.onGetReward != null)
                    {
                        adsManager.onGetReward(lastRewardValue);
                    }
                }
            };
            
            Vungle.adPlayableEvent += (adPlayable) =>
            {
                this.adPlayable = adPlayable;
                if (adPlayable)
                {
                    if (adsManager.onLoaded != null)
                    {
                        adsManager.onLoaded();
                    }
                }
                else
                {
                    if (adsManager.onFailedToLoad != null)
                    {
                        adsManager.onFailedToLoad("fail");
                    }

                }
            };


            Vungle.onLogEvent += (log) => {
			};
        }
        #endregion
    }

}
