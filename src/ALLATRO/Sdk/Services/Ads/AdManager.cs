// The SDK's ad service: numbered ad slots served by the Vungle and Unity Ads controllers under this object.
using System;
using System.Collections.Generic;
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Ads
{
    /// <summary>
    /// A slot is loaded once LoadInterstitial asked for it and a network has an ad ready; Vungle is
    /// asked first, then Unity Ads. The networks report back through the on* callbacks.
    /// </summary>
    public class AdManager : MonoBehaviour
    {
        public Action onLoaded { get; set; }
        public Action<string> onFailedToLoad { get; set; }
        public Action onOpening { get; set; }
        public Action onClosed { get; set; }
        public Action onLeavingApplication { get; set; }
        public Action<int> onGetReward { get; set; }

        private UnityAdsController unityAdsController;
        private VungleController vungleController;
        private readonly Dictionary<int, bool> slots = new Dictionary<int, bool>();

        void Awake()
        {
            unityAdsController = GetComponentInChildren<UnityAdsController>();
            vungleController = GetComponentInChildren<VungleController>();
            if (unityAdsController != null)
            {
                unityAdsController.adsManager = this;
                unityAdsController.Init(SdkManager.IsSandbox());
            }
            if (vungleController != null)
            {
                vungleController.adsManager = this;
            }
            SdkManager.Instance.RegisterService(ServiceType.ADVERTISEMENT, this);
        }

        void OnDestroy()
        {
            SdkManager.Instance.UnregisterService(ServiceType.ADVERTISEMENT, this);
        }

        public void RegisterInterstitialListener(Action onLoaded, Action onClosed, Action<string> onFailedToLoad, Action<int> onGetReward)
        {
            this.onLoaded = onLoaded;
            this.onClosed = onClosed;
            this.onFailedToLoad = onFailedToLoad;
            this.onGetReward = onGetReward;
        }

        public void LoadInterstitial(int id, bool isRewardAd)
        {
            slots[id] = isRewardAd;
            if (!IsInterstitialLoaded(id) && unityAdsController != null)
            {
                unityAdsController.TryInit();
            }
        }

        public bool IsInterstitialLoaded(int id)
        {
            return slots.ContainsKey(id) && (IsVungleReady() || IsUnityAdsReady());
        }

        /// <summary>
        /// The reward value passed on is 1; the game grants by its own reward kind.
        /// </summary>
        public void ShowInterstitial(int id)
        {
            if (!slots.ContainsKey(id))
            {
                if (onFailedToLoad != null) onFailedToLoad("Ad slot " + id + " is not loaded");
            }
            else if (IsVungleReady())
            {
                vungleController.ShowAd(slots[id], 1);
            }
            else if (IsUnityAdsReady())
            {
                unityAdsController.Show(slots[id], 1);
            }
            else if (onFailedToLoad != null)
            {
                onFailedToLoad("No ad is ready");
            }
        }

        private bool IsVungleReady()
        {
            return vungleController != null && vungleController.IsAdReady();
        }

        private bool IsUnityAdsReady()
        {
            return unityAdsController != null && unityAdsController.IsAdReady();
        }
    }
}
