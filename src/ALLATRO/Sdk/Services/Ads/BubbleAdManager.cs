/*
 * Fetches a list of bubble ads for other apps from the ads/bubble endpoint, keeps the raw JSON in
 * PlayerPrefs for 15 minutes, and binds one ad to each BubbleAdItem slot. LoadBubbleAd uses a
 * fresh cache or calls GetAd, whose callback stores the response and applies it through
 * TakeAdData, or falls back to the cache before reporting onFailedToLoad. ShowBubbleAd activates
 * the bubble group only after cacheBubbleAd is set; ShowAd, ClickAd and CloseAd then drive the
 * dimmed panel, the logging and the per-item resets. isAdLoading and listGetIdShowed are the
 * shared state, and ResetAd clears both after a click or close. MoreGameData, the per-entry model
 * for the more-games list, is also defined here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BestHTTP;
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace ALLATRO.Sdk.Services.Ads
{
    /// <summary>
    /// Registers itself with SdkManager as the BUBBLE_ADVERTISEMENT service between Awake and
    /// OnDestroy; the Inspector fields must be assigned, because most methods use them without null
    /// checks.
    /// </summary>
    public class BubbleAdManager : MonoBehaviour, IBubbleAdManager
    {
        //JSON pathes
        private const string pathGetMoreGame = "ads/bubble";

        public GameObject bubbleGroup;
        public GameObject panelAd;
        public Image imagePanelAd;
        public Transform startPosition;
        public ImageLoader imageLoader;

        /// <summary>
        /// The last applied response, already filtered and trimmed by TakeAdData; it stays null
        /// until the first successful load, and while null ShowBubbleAd refuses to show.
        /// </summary>
        private BubbleAdResponse cacheBubbleAd;
        /// <summary>
        /// True from the moment GetAd sends until the callback runs, the send fails, or ResetAd
        /// clears it; while it is set, LoadBubbleAd returns at once and ShowBubbleAd refuses to
        /// show.
        /// </summary>
        private bool isAdLoading;

        public System.Action onLoaded {get;set;}
        public System.Action<int,string> onFailedToLoad {get;set;}
        public System.Action onOpening {get;set;}
        public System.Action onClosed {get;set;}
        public System.Action onLeavingApplication {get;set;}
             
        void Awake()
        {
            SdkManager.Instance.RegisterService(ServiceType.BUBBLE_ADVERTISEMENT, this);
        }
	
        void OnDestroy()
        {
            SdkManager.Instance.UnregisterService(ServiceType.BUBBLE_ADVERTISEMENT, this);
        }

        /// <summary>
        /// Replaces every callback at once; a null argument silences that callback, since each call
        /// site checks for null.
        /// </summary>
        public void RegisterListener(Action onLoaded, Action<int,string> onFailedToLoad, Action onOpened, Action onClosed, Action onLeavingApplication)
        {
            this.onLoaded = onLoaded;
            this.onFailedToLoad = onFailedToLoad;
            this.onOpening = onOpened;
            this.onClosed = onClosed;
            this.onLeavingApplication = onLeavingApplication;
        }

        /// <summary>
        /// Returns true when the panel was open and CloseAd ran, so a back-button handler knows the
        /// press was used; it returns false otherwise, including when CloseAd throws.
        /// </summary>
        public bool OnBack()
        {
            try
            {
                if (this.panelAd.activeSelf)
                {
                    this.CloseAd();
                    return true;
                }
            }
            catch (Exception e)
            {
            }
            return false;
        }

        public bool IsBubbleAdShowing()
        {
            return this.panelAd.activeSelf;
        }

        public bool IsBubbleAdLoading()
        {
            return this.isAdLoading;
        }

        const string BUBBLE_CACHE_TIME = "ALLATRO.Sdk.Services.Ads.BubbleAd_cache_time";
        const string BUBBLE_CACHE = "ALLATRO.Sdk.Services.Ads.BubbleAd_cache";
        /// <summary>
        /// Minutes a cached response stays usable, counted from the UTC time stored with it.
        /// </summary>
        const int BUBBLE_CACHE_TIMEOUT = 15;

        /// <summary>
        /// isGetNew skips the cache and forces a network request; otherwise a valid cache entry is
        /// applied synchronously and no request is sent.
        /// </summary>
        public void LoadBubbleAd(bool isGetNew = false)
        {
            if(this.isAdLoading){
                //don't load if loading ads
                return;
            }
            if(!isGetNew && this.GetDataFromCache()){
                return;
            }
            this.GetAd();
        }

        const float PANEL_AD_ALPHA = 0.35f;
        /// <summary>
        /// The first call after a reset, when listGetIdShowed is empty, starts the panel fade-in;
        /// after that each ad's GetId is logged as shown at most once until ResetAd clears the
        /// list. bundleId must match a cached entry, or First throws.
        /// </summary>
        public void ShowAd(string bundleId)
        {
            if(listGetIdShowed.Count == 0){
                StartCoroutine(EnablePanelAd());
            }
            BubbleAdData adData = cacheBubbleAd.ListAdData.First(a => a.BundleId == bundleId);
            if(!listGetIdShowed.Contains(adData.GetId)){
                listGetIdShowed.Add(adData.GetId);
                AdHelper.SendLogShowAd(adData.GetId, null);
            }
        }

        /// <summary>
        /// Raises the alpha by 0.01 per step until it reaches 0.35, so a fade from 0 takes about 35
        /// steps; each step waits at least 0.005 s and in practice at least one frame. The colour
        /// is forced to black and only the alpha is kept.
        /// </summary>
        IEnumerator EnablePanelAd(){
            this.panelAd.SetActive(true);
            while (this.imagePanelAd.color.a < PANEL_AD_ALPHA){
                this.imagePanelAd.color = new Color(0,0,0,imagePanelAd.color.a+0.01f);
                yield return new WaitForSeconds(0.005f);
            }
        }

        #region Implement IBubbleAdManager

        public bool ShowBubbleAd()
        {
            try
            {
                // Reports code 0 and starts LoadBubbleAd when the group is already up, a request
                // is running, or nothing is cached, so a later call can succeed after onLoaded.
                if(bubbleGroup.activeSelf || isAdLoading || cacheBubbleAd == null)
                {
                    if (onFailedToLoad != null) onFailedToLoad(0, "isAdsShowing OR isAdsLoading");
                    this.LoadBubbleAd();
                    return false;
                }
                 //Remove ad installed
                for (int i = cacheBubbleAd.ListAdData.Count - 1; i >= 0; i--)
                {
                    // Drops apps installed since the data was cached; looping backward keeps the
                    // indexes valid while removing.
                    if (AdHelper.CheckInstall(cacheBubbleAd.ListAdData[i].BundleId))
                    {
                        cacheBubbleAd.ListAdData.Remove(cacheBubbleAd.ListAdData[i]);
                    }
                }
                // If every ad was filtered out, returns false without calling onFailedToLoad.
                if (cacheBubbleAd.ListAdData.Count == 0)
                {
                    return false;
                }
                this.bubbleGroup.SetActive(true);
                if (onOpening != null) onOpening();
                return true;
            }
            catch (Exception e)
            {
            }
            return false;
        }

        public bool HideBubbleAd()
        {
            this.bubbleGroup.SetActive(false);
            return true;
        }

        /// <summary>
        /// Logs the click, calls onLeavingApplication, clears state, hides the panel at once
        /// without a fade, resets every item, then passes the bundle id and store URL to
        /// AdHelper.OpenGame. bundleId must be in the cached list.
        /// </summary>
        public void ClickAd(string bundleId)
        {
            var adData = cacheBubbleAd.ListAdData.First(a => a.BundleId == bundleId);
            AdHelper.SendLogClickAd(adData.GetId, 0);
            if (onLeavingApplication != null) onLeavingApplication();
            ResetAd();
            this.panelAd.SetActive(false);
            for (int i = 0; i < listAdItem.Count; i++)
            {
                this.listAdItem[i].ResetAd();
            }
            AdHelper.OpenGame(adData.BundleId, adData.StoreUrl);
        }

        /// <summary>
        /// Unlike ClickAd, this fades the panel out and calls Break on the items; the close log
        /// uses the response GroupId, so cacheBubbleAd must be set.
        /// </summary>
        public void CloseAd()
        {
            if (onClosed != null) onClosed();
            for (int i = 0; i < listAdItem.Count; i++)
            {
                this.listAdItem[i].Break();
            }
            StartCoroutine(DisablePanelAd());
            AdHelper.SendLogCloseAd(cacheBubbleAd.GroupId);
            ResetAd();
        }
        /// <summary>
        /// Lowers the alpha by 0.01 per step until it is no longer above 0, then deactivates the
        /// panel; starting from 0.35 that takes about 35 steps.
        /// </summary>
        IEnumerator DisablePanelAd(){
            while (this.imagePanelAd.color.a > 0){
                this.imagePanelAd.color = new Color(0,0,0,imagePanelAd.color.a-0.01f);
                yield return new WaitForSeconds(0.005f);
            }
            this.panelAd.SetActive(false);
        }
        #endregion

        #region Cache data

        /// <summary>
        /// Returns true only when both PlayerPrefs keys are set, the stored time plus 15 minutes is
        /// still later than UtcNow, and the JSON holds at least one ad. For example, data saved at
        /// 10:00 UTC is used at 10:14 but ignored from 10:15. On success the data goes through
        /// TakeAdData, which fires onLoaded.
        /// </summary>
        bool GetDataFromCache()
        {
            string adCacheTime = PlayerPrefs.GetString(BUBBLE_CACHE_TIME);
            string adCache = PlayerPrefs.GetString(BUBBLE_CACHE);
            if (!string.IsNullOrEmpty(adCacheTime) && !string.IsNullOrEmpty(adCache))
            {
                // Parses, with the current culture, the text GetAdCallback wrote with
                // DateTime.UtcNow.ToString(), so the writer's and reader's formats must match.
                DateTime t = System.DateTime.Parse(adCacheTime);
                int timeDiff = System.DateTime.Compare(t.AddMinutes(BUBBLE_CACHE_TIMEOUT), System.DateTime.UtcNow);
                if(timeDiff > 0)
                {
                    //not time out
                    var response = JsonConvert.DeserializeObject<ServerResponse<BubbleAdResponse>>(adCache);
                    if(response != null && response.data != null && response.data.ListAdData != null && response.data.ListAdData.Count > 0)
                    {
                        this.TakeAdData(response.data);
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region Postdata

        /// <summary>
        /// Clearing isAdLoading lets a close or click unblock LoadBubbleAd; clearing
        /// listGetIdShowed makes the next ShowAd fade the panel in and log again.
        /// </summary>
        void ResetAd(){
            this.isAdLoading = false;
            this.listGetIdShowed.Clear();
        }
            
        /// <summary>
        /// Changes the response it is given: it removes installed apps and entries with no image
        /// URL, then trims the list to the number of slots. For example, 7 entries with 2 installed
        /// and 4 slots leave 5, then 4. Slots past the remaining count are not initialised again.
        /// </summary>
        void TakeAdData(BubbleAdResponse bubbleAdResponse){
            if(bubbleAdResponse == null || bubbleAdResponse.ListAdData == null || bubbleAdResponse.ListAdData.Count == 0){
                return;
            }

            //Remove ad installed
            for (int i = bubbleAdResponse.ListAdData.Count -1; i >= 0; i--)
            {
                if(AdHelper.CheckInstall(bubbleAdResponse.ListAdData[i].BundleId) || string.IsNullOrEmpty(bubbleAdResponse.ListAdData[i].ImgUrl))
                {
                    bubbleAdResponse.ListAdData.Remove(bubbleAdResponse.ListAdData[i]);
                }
            }

            //remove ad more index
            while(bubbleAdResponse.ListAdData.Count > listAdItem.Count){
                bubbleAdResponse.ListAdData.RemoveAt(bubbleAdResponse.ListAdData.Count - 1);
            }

            cacheBubbleAd = bubbleAdResponse;
            for (int i = 0; i < listAdItem.Count; i++){
                if(i < cacheBubbleAd.ListAdData.Count){
                    BubbleAdData ad = cacheBubbleAd.ListAdData[i];
                    // Slot i gets entry i, this manager and startPosition's local position.
                    this.listAdItem[i].Init(ad, this, startPosition.localPosition);
                }
            }
            // A null or empty response returns early above, so neither onLoaded nor onFailedToLoad
            // fires for it.
            if (onLoaded != null) onLoaded();
        }

        #endregion

        #region Getdata
        /// <summary>
        /// Slots assigned in the scene; their count caps how many ads TakeAdData keeps.
        /// </summary>
        public List<BubbleAdItem> listAdItem = new List<BubbleAdItem>();

        /// <summary>
        /// GetIds already logged as shown since the last ResetAd.
        /// </summary>
        List<string> listGetIdShowed = new List<string>();
        void GetAd()
        {
            try
            {
                // Builds a relative path such as ads/bubble?os=…; a false return from
                // PrepareRequest, or an exception, is reported as 400.
                StringBuilder builder = new StringBuilder();
                builder.Append(pathGetMoreGame);
                builder.Append("?os=" + AdHelper.GetOS().ToString());

                // Set before sending; cleared in the callback, when sending fails, or by ResetAd.
                this.isAdLoading = true;
                HTTPRequest httpRequest = null;
                if (SdkManager.Instance.PrepareRequest(builder.ToString(), HTTPMethods.Get, this.GetAdCallback, out httpRequest))
                {
                    httpRequest.Send();
                }
                else
                {
                    this.isAdLoading = false;
                    if (onFailedToLoad != null) onFailedToLoad(400, "Sdk manager is not initialized");
                }
            }
            catch (Exception e)
            {
                this.isAdLoading = false;
                if (onFailedToLoad != null) onFailedToLoad(400, "Sdk manager is not initialized");
            }
        }

        /// <summary>
        /// Every outcome clears isAdLoading first. A null response, an empty body or a non-success
        /// status falls back to an unexpired cache, and only reports failure when that is missing:
        /// 408 for the first two cases, the HTTP status and message for the last.
        /// </summary>
        void GetAdCallback(HTTPRequest req, HTTPResponse resp)
        {
            this.isAdLoading = false;
            if (resp == null)
            {
                //GetDataFromCache
                if (!this.GetDataFromCache())
                {
                    if (onFailedToLoad != null) onFailedToLoad(408, "Request Time-out: Network connection problems");
                }
            }
            else if (resp.IsSuccess)
            {
                if (string.IsNullOrEmpty(resp.DataAsText))
                {
                    if (!this.GetDataFromCache())
                    {
                        if (onFailedToLoad != null) onFailedToLoad(408, "Request Time-out: Network connection problems");
                    }
                }
                else
                {
                    try
                    {
                        var json = resp.DataAsText;
                        var response = JsonConvert.DeserializeObject<ServerResponse<BubbleAdResponse>>(json);
                        // A positive server code is passed on as the failure code, and nothing is
                        // cached.
                        if (response.code > 0)
                        {
                            if (onFailedToLoad != null) onFailedToLoad(response.code, "error = " + response.code);
                            return;
                        }

                        // The raw body is stored rather than the filtered list, so every cache
                        // read filters out installed apps again.
                        PlayerPrefs.SetString(BUBBLE_CACHE_TIME, System.DateTime.UtcNow.ToString());
                        PlayerPrefs.SetString(BUBBLE_CACHE, resp.DataAsText);

                        this.TakeAdData(response.data);
                    }
                    catch (Exception e)
                    {
                        // Errors from deserializing or from TakeAdData arrive here and are
                        // reported with the HTTP status code.
                        if (onFailedToLoad != null) onFailedToLoad(resp.StatusCode, "Exception " + e);
                    }
                }
            }
            else
            {
                //GetDataFromCache
                if(!this.GetDataFromCache())
                {
                    if (onFailedToLoad != null) onFailedToLoad(resp.StatusCode, resp.Message);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Payload of the bubble endpoint: the group id used in the close log and the ad list, both
    /// under numeric JSON keys.
    /// </summary>
    public class BubbleAdResponse
    {
        public BubbleAdResponse()
        {
        }

        [JsonProperty("1")]
        public string GroupId { get; set; }

        [JsonProperty("2")]
        public List<BubbleAdData> ListAdData { get; set; }

    }

    /// <summary>
    /// One more-games entry under numeric JSON keys; GetId identifies the entry in logs and in
    /// MoreGameManager.ClickAd, and BundleId drives the install and reward checks.
    /// </summary>
    public class MoreGameData
    {
        public MoreGameData()
        {
        }

        [JsonProperty("1")]
        public string BackgroundUrl { get; set; }

        [JsonProperty("2")]
        public string IconUrl { get; set; }

        [JsonProperty("3")]
        public string StoreUrl { get; set; }

        [JsonProperty("4")]
        public string GetId { get; set; }

        [JsonProperty("5")]
        public string Name { get; set; }

        [JsonProperty("6")]
        public string Description { get; set; }
        [JsonProperty("7")]
        public string BundleId { get; set; }
        [JsonProperty("8")]
        public int Reward { get; set; }
    }

}
