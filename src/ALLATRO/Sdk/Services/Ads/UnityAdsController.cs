/*
 * Drives Unity Ads from a MonoBehaviour and reports outcomes to AdManager's callbacks. Start runs
 * a connectivity probe, a web request to a fixed URL. On success the probe waits two seconds, then
 * sets isInternet, and Update initializes the SDK with the platform's game id. Init must run
 * before that point for the sandbox flag to take effect. Show records the reward value and starts
 * a coroutine that shows the reward or interstitial zone. HandleShowResult maps the SDK's result
 * onto AdManager callbacks and pays the recorded reward when the ad finishes.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;

namespace ALLATRO.Sdk.Services.Ads
{
    public class UnityAdsController : MonoBehaviour
    {
        public AdManager adsManager;
        public string androidGameId;
        public string iosGameId;
        public string zoneInterstitial;
        public string zoneReward;

		private bool isInternet;
		/// <summary>
		/// Starts true so Update initializes after the first successful probe. It is cleared once
		/// Update initializes or the probe fails, and TryInit uses that as its signal to probe
		/// again.
		/// </summary>
		private bool isInitAds = true;
		private String url = "https://www.google.com/";
        private ShowOptions showOption;
		/// <summary>
		/// Set by Show and paid by HandleShowResult, because the SDK's result callback carries no
		/// reward value.
		/// </summary>
		private int lastRewardValue = 0;
		private bool isSandbox;

		// Use this for initialization
		void Start()
        {
            showOption = new ShowOptions();
            showOption.resultCallback = HandleShowResult;
            StartCoroutine(Access());
			Advertisement.debugLevel = UnityEngine.Advertisements.Advertisement.DebugLevel.Error;
		}

		// Update is called once per frame
		void Update()
		{
			if (isInternet && isInitAds)
			{
				Debug.Log("UnityAds start init...");
				// An SDK that is already initialized is not initialized again, but isInitAds is
				// still cleared, so this block runs once per probe.
				if (!Advertisement.isInitialized)
				{
					Advertisement.Initialize(Application.platform == RuntimePlatform.IPhonePlayer ? iosGameId : androidGameId, isSandbox);
				}
				isInitAds = false;
			}
		}

        public void Init(bool isSandbox)
        {
            this.isSandbox = isSandbox;
        }

		public bool IsAdReady()
		{
			return Advertisement.IsReady();
		}

        public void TryInit()
        {
            // Only restarts after Update has initialized or the probe has failed, since both clear
            // isInitAds. Setting it true again lets Update initialize after the new probe.
            if (!this.isInitAds)
            {
                StartCoroutine(Access());
                isInitAds = true;
            }
        }

		private IEnumerator Access()
        {
            WWW www = new WWW(url);
			yield return www;

            // Failure clears isInitAds, so Update will not initialize until TryInit starts another
            // probe.
            if (www.error != null)
            {
                isInternet = false;
                isInitAds = false;
                if (adsManager.onFailedToLoad != null)
                {
                    adsManager.onFailedToLoad("UnityAd - No Internet");
                }
            }
            else
            {
                // isInternet flips two seconds after a successful response. Update initializes on
                // the first frame after that.
                StartCoroutine(SetInternetTrue());
            }
        }

        IEnumerator SetInternetTrue()
        {
            yield return new WaitForSeconds(2);
            isInternet = true;
        }

		public void Show(bool isReward, int rewardValue, UnityAction<bool> callback = null)
		{
            lastRewardValue = rewardValue;
            StartCoroutine(ShowAds(isReward, callback));
        }

        IEnumerator ShowAds(bool isReward, UnityAction<bool> callback = null)
        {
			// Until a probe has succeeded, the coroutine ends without calling the callback or any
			// AdManager event.
			if (isInternet)
			{
                if (!Advertisement.isInitialized)
                {
                    Advertisement.Initialize(Application.platform == RuntimePlatform.IPhonePlayer ? iosGameId : androidGameId, isSandbox);
                }

				// With a callback, an ad that is not ready reports false at once. Without one, the
				// coroutine waits frame by frame until an ad is ready.
				if (callback != null && !Advertisement.IsReady())
				{
					callback(false);
				}
                else
                {
                    while (!Advertisement.IsReady())
                    {
                        yield return null;
                    }
                    
                    if (Advertisement.IsReady())
                    {
                        if (isReward)
                        {
                            Advertisement.Show(zoneReward, showOption);
                        }
                        else
                        {
                            Advertisement.Show(zoneInterstitial, showOption);
                        }

                        // callback(true), onLoaded and onOpening all fire right after Show is
                        // called, not when the SDK reports the ad as shown.
                        if (callback != null)
                        {
                            callback(true);
                        }

                        if (adsManager.onLoaded != null)
                        {
                            adsManager.onLoaded();
                        }

                        if (adsManager.onOpening != null)
                        {
                            adsManager.onOpening();
                        }
                    }
                    else if (adsManager.onFailedToLoad != null)
                    {
                        adsManager.onFailedToLoad("I dont know why");
                    }
                }
			}
		}

		void HandleShowResult(ShowResult result)
		{
            switch (result)
            {
                // A finished ad fires onLeavingApplication, then onGetReward with the value from
                // the latest Show call. Skipped ads pay nothing.
                case ShowResult.Finished:
                    if (adsManager.onLeavingApplication != null)
                    {
                        adsManager.onLeavingApplication();
                    }
                    if (adsManager.onGetReward != null)
                    {
                        adsManager.onGetReward(lastRewardValue);
                    }
                    break;
                case ShowResult.Skipped:
                    if (adsManager.onClosed != null)
                    {
                        adsManager.onClosed();
                    }
                    break;
                case ShowResult.Failed:
                    if (adsManager.onFailedToLoad != null)
                    {
                        adsManager.onFailedToLoad("The unity ad failed to be shown.");
                    }
                    break;
            }
		}
	}
}
