/*
 * Chooses, loads and shows interstitial ads for each rewarded feature through the SDK ads manager,
 * and hands out the reward when one finishes. Start registers the close and reward callbacks and
 * asks the SDK to load every id in use. Each Is...Loaded and Show... pair passes its feature's id
 * list to GetAdsLoaded. For every feature except the end-game ad, the shared preventive id is
 * tried as a fallback. OnAdReward acts on whatever typeRewardAds holds when the reward arrives, so
 * it must name the feature being shown.
 */
using ALLATRO.Sdk.Services.Manager;
using UnityEngine;

public class AdsController : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it stays null until this component has started.
    /// </summary>
    public static AdsController instance;
    public TYPE_REWARD_ADS typeRewardAds;
    /// <summary>
    /// Goes up by one on each save-me reward, and nothing in this class resets it.
    /// </summary>
    public int countSaveMeAds;

    /// <summary>
    /// Start loads ids 1 to maxIdAds, which covers every id listed below.
    /// </summary>
    private int maxIdAds = 7;

    private int[] idSpinAds = new int[] { 1 };
    private int[] idSaveMeAds = new int[] { 2 };
    private int[] idOpenChestAds = new int[] { 3 };
    private int[] idFreeChestAds = new int[] { 4 };
    private int[] idRoadMapAds = new int[] { 5 };
    private int[] idInterstitialEndGameAds = new int[] { 6 };
    /// <summary>
    /// Fallback id, tried after a feature's own ids only when usePreventive is true.
    /// </summary>
    private int[] idPreventive = new int[]{ 7 };

    private void Start()
    {
        instance = this;
        typeRewardAds = TYPE_REWARD_ADS.SAVE_ME;
        // Only the close and reward callbacks are given; the other two listener slots are null.
        SdkManager.Instance.AdsManager.RegisterInterstitialListener(null, OnAdClose, null, OnAdReward);
        for (var i = 0; i < maxIdAds; i++)
        {
            // Ids start at 1, so with maxIdAds = 7 this loads ids 1 through 7.
            SdkManager.Instance.AdsManager.LoadInterstitial(i + 1, false);
        }
    }

    /// <summary>
    /// Returns the first loaded id in array order, then the first loaded preventive id, or -1 if
    /// none is loaded. For example, if save-me id 2 is not loaded but 7 is, the result is 7.
    /// </summary>
    public int GetAdsLoaded(int[] ids, bool usePreventive)
    {
        foreach (var id in ids)
        {
            if (SdkManager.Instance.AdsManager.IsInterstitialLoaded(id))
            {
                return id;
            }
        }

        if (usePreventive)
        {
            foreach (var id in idPreventive)
            {
                if (SdkManager.Instance.AdsManager.IsInterstitialLoaded(id))
                {
                    return id;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Ids are positive, so any result above zero means an ad is ready, and -1 means none is.
    /// </summary>
    private bool IsAdsLoaded(int[] ids, bool usePreventive) => GetAdsLoaded(ids, usePreventive) > 0;

    public bool IsSpinAdsLoaded() => IsAdsLoaded(idSpinAds, true);

    public bool IsSaveMeAdsLoaded() => IsAdsLoaded(idSaveMeAds, true);

    public bool IsOpenChestAdsLoaded() => IsAdsLoaded(idOpenChestAds, true);

    public bool IsFreeChestAdsLoaded() => IsAdsLoaded(idFreeChestAds, true);

    public bool IsRoadMapAdsLoaded() => IsAdsLoaded(idRoadMapAds, true);

    /// <summary>
    /// The end-game ad never falls back to the preventive id.
    /// </summary>
    public bool IsInterstitialEndGameLoaded() => IsAdsLoaded(idInterstitialEndGameAds, false);

    public void ShowSpinAds() => ShowAds(idSpinAds, true);

    public void ShowSaveMeAds() => ShowAds(idSaveMeAds, true);

    public void ShowOpenChestAds() => ShowAds(idOpenChestAds, true);

    public void ShowFreeChestAds() => ShowAds(idFreeChestAds, true);

    public void ShowRoadMapAds() => ShowAds(idRoadMapAds, true);

    public void ShowInterstitialEndGameAds() => ShowAds(idInterstitialEndGameAds, false);

    private void ShowAds(int[] ids, bool usePreventive)
    {
        var adsLoaded = GetAdsLoaded(ids, usePreventive);
        // When no id is loaded, this call does nothing.
        if (adsLoaded > 0)
        {
            SdkManager.Instance.AdsManager.ShowInterstitial(adsLoaded);
        }
    }

    private void OnAdClose()
    {
        GameManager.instance.isWatchingVideo = false;
        // Every case is empty, so closing an ad grants nothing by itself.
        switch (typeRewardAds)
        {
            case TYPE_REWARD_ADS.SAVE_ME:
                break;
            case TYPE_REWARD_ADS.SPIN:
                break;
            case TYPE_REWARD_ADS.CHEST_FREE:
                break;
            case TYPE_REWARD_ADS.ROAD_MAP:
                break;
            case TYPE_REWARD_ADS.REWARD_CAMPAIGN:
                break;
        }
    }

    private void OnAdReward(int reward)
    {
        GameManager.instance.isWatchingVideo = false;
        // Every rewarded view is counted in the profile statistic before the feature-specific
        // reward runs.
        GameManager.instance.data.profile.UpdateStatistic((int)TYPE_STATISTIC.VIDEO_ADS, 1);
        switch (typeRewardAds)
        {
            case TYPE_REWARD_ADS.SAVE_ME:
                GAManager.TrackEvent("Cate_Save_Me", "Save_me_ads_success");
                MainManage.instance.campaignSceneManager.Revive();
                GameManager.instance.isWatchingVideo = false;
                countSaveMeAds++;
                break;
            case TYPE_REWARD_ADS.SPIN:
                GameManager.instance.gameConnector.miniGameSpin.SpinNow((int)TYPE_SPIN.ADS);
                break;
            case TYPE_REWARD_ADS.CHEST_FREE:
                SceneUIController.instance.boddyLobbyController.lbChestController.ViewAdsDone();
                break;
            case TYPE_REWARD_ADS.ROAD_MAP:
                // The road-map id is read from its controller when the reward arrives, not when
                // the ad was shown.
                GameManager.instance.gameConnector.requestServer.GetRewardRoadMapAds(SceneUIController.instance.roadMapAdsController.idRoadMap);
                GAManager.TrackEvent("ADS", "Roadmap_ADSmap" + SceneUIController.instance.roadMapAdsController.idRoadMap);
                break;
            case TYPE_REWARD_ADS.REWARD_CAMPAIGN:
                GameManager.instance.gameConnector.requestServer.GetRewardAdsCampaign();
                GameManager.instance.isWatchingVideo = false;
                break;
        }
    }
}
