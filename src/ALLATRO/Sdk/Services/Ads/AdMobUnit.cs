/*
 * Serializable container for banner, interstitial and rewarded ad unit ids.
 */
using System;

namespace ALLATRO.Sdk.Services.Ads
{
    [Serializable]
    public class AdMobUnit
    {
        public string bannerAdUnit;
        public string interstitialAdUnit;
        public string rewardedAdUnit;
    }
}
