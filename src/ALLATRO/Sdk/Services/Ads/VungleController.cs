/*
 * Wraps the Vungle plugin and forwards its events to AdManager. Vungle's events are static, so
 * handlers are attached only once, guarded by handlersAdded. The handlers act on the static
 * current, which the latest Awake sets and OnDestroy clears, and each returns early while it is
 * null. ShowAd records the reward value that a completed view pays out. adPlayableEvent keeps the
 * readiness flag that IsAdReady returns.
 */
using UnityEngine;

namespace ALLATRO.Sdk.Services.Ads
{
    public class VungleController : MonoBehaviour
    {
        public AdManager adsManager;

        public string androidKey;
        public string iosKey;
        public string windowsKey;

        private bool adPlayable;
        private int lastRewardValue;

        /// <summary>
        /// The handlers go through this field instead of capturing an instance, so a controller
        /// created later still receives events.
        /// </summary>
        private static VungleController current;
        private static bool handlersAdded;

        void Awake()
        {
            Vungle.init(androidKey, iosKey, windowsKey);

            current = this;
            if (!handlersAdded)
            {
                handlersAdded = true;
                initializeEventHandlers();
            }
        }

        void OnDestroy()
        {
            // Clears only if this instance is still current, so destroying an older controller
            // does not cut off a newer one.
            if (current == this)
            {
                current = null;
            }
        }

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
            Vungle.playAd(isRewardAd, string.Empty, 6);
        }

        public bool IsAdReady()
        {
            return adPlayable;
        }

        #region Event Handler Initializer

        private void initializeEventHandlers()
        {
            Vungle.onAdStartedEvent += () =>
            {
                if (current == null) return;
                if (current.adsManager.onOpening != null)
                {
                    current.adsManager.onOpening();
                }
            };

            Vungle.onAdFinishedEvent += (args) =>
            {
                if (current == null) return;
                // Each finished ad fires exactly one of onLeavingApplication or onClosed. The
                // reward below is decided separately by IsCompletedView.
                if (args.WasCallToActionClicked)
                {
                    if (current.adsManager.onLeavingApplication != null)
                    {
                        current.adsManager.onLeavingApplication();
                    }
                }
                else
                {
                    if (current.adsManager.onClosed != null)
                    {
                        current.adsManager.onClosed();
                    }
                }

                if (args.IsCompletedView)
                {
                    if (current.adsManager.onGetReward != null)
                    {
                        current.adsManager.onGetReward(current.lastRewardValue);
                    }
                }
            };
            
            Vungle.adPlayableEvent += (adPlayable) =>
            {
                if (current == null) return;
                // Stored on current, which may differ from the instance that registered the
                // handler. A false value also raises onFailedToLoad.
                current.adPlayable = adPlayable;
                if (adPlayable)
                {
                    if (current.adsManager.onLoaded != null)
                    {
                        current.adsManager.onLoaded();
                    }
                }
                else
                {
                    if (current.adsManager.onFailedToLoad != null)
                    {
                        current.adsManager.onFailedToLoad("fail");
                    }

                }
            };


            Vungle.onLogEvent += (log) => {
			};
        }
        #endregion
    }

}
