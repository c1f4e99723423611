/*
 * Loads a more-games list from ads/moregames, keeps the raw JSON in PlayerPrefs for 15 minutes,
 * and fills the MoreGameItem rows in the scene. LoadMoreGames uses the cache or sends GetAd, whose
 * callback stores the response and applies it through TakeAdData, falling back to the cache on
 * failure. ShowMoreGames activates the panel and sets firstPoint, secondPoint, startTime and
 * journeyLength, which Update reads to slide the list up. ClickAd and CloseAd reset the same
 * fields for the slide down and hide the panel 0.2 s later. isAdShowing and isAdLoading control
 * loading and showing, and ResetAd clears them together.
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
    /// Registered with SdkManager as the MORE_GAME service between Awake and OnDestroy.
    /// </summary>
    public class MoreGameManager : MonoBehaviour, IMoreGamesManager, IG2Service
    {
        //JSON pathes
        private const string pathGetMoreGame = "ads/moregames";

        /// <summary>
        /// Row slots; their count caps both the list kept by TakeAdData and the limit sent to the
        /// server.
        /// </summary>
        public List<MoreGameItem> listAdItem = new List<MoreGameItem>();

        public GameObject panelAd;
        public Image scrollBarHandleImage;
        public Sprite spriteCoin;
        public RectTransform moreGameTransform;
        public ImageLoader imageLoader;

        private MoreGameResponse cacheMoreGame;
        private bool isAdLoading;
        /// <summary>
        /// Set by ShowMoreGames and cleared by ResetAd; the panel can stay active after this turns
        /// false, until HidePanelAd finishes.
        /// </summary>
        private bool isAdShowing;

        //Storing State to make new request
        private int lastOffset;
        private int lastLimit;

        /// <summary>
        /// The start point below the bottom edge and the target point on screen, both on the y axis
        /// in the panel's local units.
        /// </summary>
        Vector3 firstPoint;
        Vector3 secondPoint;
        RectTransform panelRectTransform;

        /// <summary>
        /// Update builds its interpolation factor from these: milliseconds since startTime divided
        /// by journeyLength.
        /// </summary>
        DateTime startTime;
        float journeyLength;

        #region IMoreGamesManager

        public System.Action onLoaded { get; set; }

        public System.Action<int, string> onFailedToLoad { get; set; }

        public System.Action onOpening { get; set; }

        public System.Action onClosed { get; set; }

        public System.Action onLeavingApplication { get; set; }

        public System.Action<int> onGetReward { get; set; }
        #endregion

        void Awake()
        {
            this.panelRectTransform = this.panelAd.GetComponent<RectTransform>();
            SdkManager.Instance.RegisterService(ServiceType.MORE_GAME, this);
        }

        void OnDestroy()
        {
            SdkManager.Instance.UnregisterService(ServiceType.MORE_GAME, this);
        }

        /// <summary>
        /// The scroll handle fades out over 0.3 s after the last scroll change.
        /// </summary>
        float scrollBarShowTimeMax = 0.3f;
        float scrollBarShowTime = 0.3f;
        bool isAnimationMoveUp = true;

        /// <summary>
        /// Runs every frame. The handle fade and the upward slide run only while isAdShowing; the
        /// downward slide runs whenever the panel is still active after a close or click.
        /// </summary>
        void Update()
        {
            if(isAdShowing)
            {
                if (scrollBarShowTime > 0f)
                {
                    scrollBarShowTime -= Time.deltaTime;
                    if (scrollBarShowTime < 0f)
                    {
                        scrollBarShowTime = 0f;
                    }
                    // Color * float scales all four channels, so with 0.15 s left the handle is
                    // white at half alpha, and at 0 it is fully transparent.
                    scrollBarHandleImage.color = Color.white * scrollBarShowTime / scrollBarShowTimeMax;
                }

                if (isAnimationMoveUp)
                {
                    // The slide stops within 5 units of the target; until then the handle is kept
                    // hidden.
                    if (Math.Abs(moreGameTransform.localPosition.y - secondPoint.y) > 5f)
                    {
                        scrollBarHandleImage.color = Color.white * 0f;
                        double timeElapsed = (System.DateTime.Now - startTime).TotalMilliseconds;
                        double distCovered = timeElapsed / journeyLength;
                        // Lerps from the current position, not the start, with a factor that grows
                        // over time. On an 879-unit path the factor is 0.5 after about 440 ms and
                        // clamps at 1 from 879 ms, which lands the list on the target.
                        moreGameTransform.localPosition = Vector3.Lerp(moreGameTransform.localPosition, secondPoint, (float)distCovered);
                    }
                }
            }
            // Checks panelAd.activeSelf rather than isAdShowing, because ResetAd has already
            // cleared isAdShowing when the slide down begins.
            if(panelAd.activeSelf && !isAnimationMoveUp){
                if(Math.Abs(moreGameTransform.localPosition.y - firstPoint.y) > 5f){
                    scrollBarHandleImage.color = Color.white * 0f;
                    double timeElapsed = (System.DateTime.Now - startTime).TotalMilliseconds;
                    double distCovered = timeElapsed / journeyLength;
                    moreGameTransform.localPosition = Vector3.Lerp(moreGameTransform.localPosition, firstPoint, (float)distCovered);
                }
            }
        }

        /// <summary>
        /// Replaces every callback at once; null entries are skipped at each call site.
        /// </summary>
        public void RegisterListener(Action onLoaded, Action<int, string> onFailedToLoad, Action onOpened, Action onClosed, Action onLeavingApplication, Action<int> onGetReward)
        {
            this.onLoaded = onLoaded;
            this.onFailedToLoad = onFailedToLoad;
            this.onOpening = onOpened;
            this.onClosed = onClosed;
            this.onLeavingApplication = onLeavingApplication;
            this.onGetReward = onGetReward;
        }

        /// <summary>
        /// Returns true when the list was showing and CloseAd ran; an exception from CloseAd is
        /// swallowed and gives false.
        /// </summary>
        public bool OnBack()
        {
            try
            {
                if (this.isAdShowing)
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

        /// <summary>
        /// Restarts the handle fade from full opacity.
        /// </summary>
        public void OnScrollBarValueChange(){
            scrollBarShowTime = scrollBarShowTimeMax;
            scrollBarHandleImage.color = Color.white;
        }

        #region Implement

        public bool IsMoreGamesShowing()
        {
            return this.isAdShowing;
        }

        public bool IsMoreGamesLoading()
        {
            return this.isAdLoading;
        }

        const string MOREGAME_CACHE_TIME = "ALLATRO.Sdk.Services.Ads.MoreGames_cache_time";
        const string MOREGAME_CACHE = "ALLATRO.Sdk.Services.Ads.MoreGames_cache";
        const int MOREGAME_CACHE_TIMEOUT = 15;

        /// <summary>
        /// An offset or limit of 0 leaves that parameter out of the query. A valid cache is applied
        /// without a request, and lastOffset and lastLimit are then not updated.
        /// </summary>
        public void LoadMoreGames(int offset = 0, int limit = 0, bool isGetNew = false)
        {
            if(this.isAdLoading){
                //don't load if loading ads
                return;
            }

            if (!isGetNew && this.GetDataFromCache())
            {
                return;
            }

            try
            {
                // Clamps the limit to the number of slots; for example, a limit of 10 with 4 slots
                // requests 4.
                if (limit > this.listAdItem.Count)
                {
                    limit = this.listAdItem.Count;
                }
                this.lastOffset = offset;
                this.lastLimit = limit;

                this.GetAd(offset, limit);
            }
            catch(Exception e)
            {
            }
        }

        public bool ShowMoreGames()
        {
            try
            {
                // Refuses to show while already showing, while loading, or with no data; it
                // reports code 0 and starts a load with the last offset and limit, so a later call
                // can succeed.
                if(this.isAdShowing || this.isAdLoading || this.cacheMoreGame == null)
                {
                    if (onFailedToLoad != null) onFailedToLoad(0, "isAdsShowing OR isAdsLoading");
                    this.LoadMoreGames(this.lastOffset, this.lastLimit);
                    return false;
                }
                if (this.cacheMoreGame == null)
                {
                    if (onFailedToLoad != null) onFailedToLoad(0, "Ad not loaded");
                    return false;
                }
                // An empty list returns false without any callback.
                if (this.cacheMoreGame.ListAdData.Count == 0)
                {
                    return false;
                }
                this.isAdShowing = true;
                this.panelAd.SetActive(true);
                // Refreshes the buttons of filled rows only, so the reward and install state is
                // current at show time.
                for(int i =0; i < listAdItem.Count; i++){
                    if(i < this.cacheMoreGame.ListAdData.Count){
                        this.listAdItem[i].SetButton();
                    }else{
                        break;
                    }
                }
                if (onOpening != null) onOpening();
            
                // The show log carries the group id and no per-ad id.
                AdHelper.SendLogShowAd(null, this.cacheMoreGame.GroupId);

                // Screen.height/2/ppi is half the reference height in local units: 640 in portrait
                // (for example 1920/2/1.5), and 360 in landscape, or 480 when GetScreenRatio
                // returns 2. The integer division by 2 can shift this slightly for odd heights.
                float ppi = 0;
                if(AdHelper.GetOrientation() == 1){ //portrait ok
                    ppi = Screen.height/1280f;
                    if(cacheMoreGame.ListAdData.Count == 1){
                        // Each extra ad raises the portrait target by 230 units: one ad ends at
                        // 409-640 = -231, four at 459, and five or more at 583.4.
                        this.secondPoint = Vector3.up * (409 - Screen.height/2/(ppi));
                    }else if(cacheMoreGame.ListAdData.Count == 2){
                        this.secondPoint = Vector3.up*(639-Screen.height/2/(ppi));
                    }else if(cacheMoreGame.ListAdData.Count == 3){
                        this.secondPoint = Vector3.up*(869-Screen.height/2/(ppi));
                    }else if(cacheMoreGame.ListAdData.Count == 4){
                        this.secondPoint = Vector3.up*(1099-Screen.height/2/(ppi));
                    }else{
                        this.secondPoint = Vector3.up*(1223.4f-Screen.height/2/(ppi));
                    }
                }else{ //landscape
                    ppi = Screen.height/720f;
                    if(AdHelper.GetScreenRatio() == 2){
                        ppi = Screen.height/960f;
                    }
                    if(cacheMoreGame.ListAdData.Count == 1){
                        // In landscape the target rises 150 units per ad up to three, for example
                        // 299-360 = -61 for one ad; four or more share 689.
                        this.secondPoint = Vector3.up*(299-Screen.height/2/(ppi));
                    }else if(cacheMoreGame.ListAdData.Count == 2){
                        this.secondPoint = Vector3.up*(449-Screen.height/2/(ppi));
                    }else if(cacheMoreGame.ListAdData.Count == 3){
                        this.secondPoint = Vector3.up*(599-Screen.height/2/(ppi));
                    }else{//4s
                        this.secondPoint = Vector3.up*(689-Screen.height/2/(ppi));
                    }
                }
                // The start is 10 units below the bottom edge, -650 in portrait; with three
                // portrait ads the path to 229 is 879 units long.
                this.firstPoint = Vector3.up*(-1*Screen.height/2/(ppi)-10);
                this.moreGameTransform.localPosition = this.firstPoint;
                this.startTime = System.DateTime.Now;
                this.journeyLength = Vector3.Distance(this.firstPoint, this.secondPoint);
                this.isAnimationMoveUp = true;
                return true;
            }
            catch(Exception e)
            {
            }
            return false;
        }

        public bool HideMoreGames()
        {
            if(isAdShowing){
                CloseAd();
            }
            return true;
        }

        /// <summary>
        /// Finds the entry by GetId, which is what MoreGameItem passes. The first click on a bundle
        /// logs with second argument 1, records the bundle as rewarded and fires onGetReward with
        /// its Reward; later clicks log with 0 and give nothing.
        /// </summary>
        public void ClickAd(string adGetId)
        {
            var adData = this.cacheMoreGame.ListAdData.First(a => a.GetId == adGetId);
            
            if(!AdHelper.IsReceivedReward(adData.BundleId)){
                AdHelper.SendLogClickAd(adGetId, 1);
                AdHelper.AddNewBundleReceivedReward(adData.BundleId);
                if (onLeavingApplication != null) onLeavingApplication();
                if (onGetReward != null) onGetReward(adData.Reward);
            }else{
                AdHelper.SendLogClickAd(adGetId, 0);
                if (onLeavingApplication != null) onLeavingApplication();
            }
            ResetAd();

            AdHelper.OpenGame(adData.BundleId, adData.StoreUrl);

            // Resetting startTime starts the interpolation factor again from 0 for the slide down.
            this.startTime = System.DateTime.Now;
            this.journeyLength = Vector3.Distance(this.secondPoint, this.firstPoint);
            isAnimationMoveUp = false;

            // Started by name, so renaming HidePanelAd means changing this string too.
            StartCoroutine("HidePanelAd");
        }

        /// <summary>
        /// Same slide down and delayed hide as ClickAd, plus a close log with GroupId;
        /// cacheMoreGame must be set.
        /// </summary>
        public void CloseAd()
        {
            if (onClosed != null) onClosed();

            AdHelper.SendLogCloseAd(this.cacheMoreGame.GroupId);

            this.startTime = System.DateTime.Now;
            this.journeyLength = Vector3.Distance(this.secondPoint, this.firstPoint);
            isAnimationMoveUp = false;

            StartCoroutine("HidePanelAd");

            ResetAd();
        }
        /// <summary>
        /// Deactivating the panel after 0.2 s also ends the downward slide, since Update only moves
        /// the list while the panel is active.
        /// </summary>
        IEnumerator HidePanelAd(){
                    yield return new WaitForSeconds(0.2f);
            this.panelAd.SetActive(false);
        }


        #endregion

        #region Cache data

        bool GetDataFromCache()
        {
            string adCacheTime = PlayerPrefs.GetString(MOREGAME_CACHE_TIME);
            string adCache = PlayerPrefs.GetString(MOREGAME_CACHE);
            if (!string.IsNullOrEmpty(adCacheTime) && !string.IsNullOrEmpty(adCache))
            {
                DateTime t = System.DateTime.Parse(adCacheTime);
                int timeDiff = System.DateTime.Compare(t.AddMinutes(MOREGAME_CACHE_TIMEOUT), System.DateTime.UtcNow);
                if(timeDiff > 0)
                {
                    //not time out
                    var response = JsonConvert.DeserializeObject<ServerResponse<MoreGameResponse>>(adCache);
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
        /// Clearing isAdLoading also unblocks LoadMoreGames, even while a request is still pending.
        /// </summary>
        void ResetAd(){
            this.isAdShowing = false;
            this.isAdLoading = false;
        }
            
        /// <summary>
        /// Trims the server list to the slot count (6 entries and 4 slots keep the first 4),
        /// activates and fills those rows, and deactivates the rest. Unlike the bubble list,
        /// installed apps stay in the list, and their buttons read OPEN. Empty input returns early
        /// without any callback.
        /// </summary>
        void TakeAdData(MoreGameResponse listAd){
            if(listAd == null || listAd.ListAdData == null || listAd.ListAdData.Count == 0){
                return;
            }
                
            //remove ad more index
            while(listAd.ListAdData.Count > this.listAdItem.Count){
                listAd.ListAdData.RemoveAt(listAd.ListAdData.Count - 1);
            }

            cacheMoreGame = listAd;
            for (int i = 0; i < listAdItem.Count; i++){
                if(i < cacheMoreGame.ListAdData.Count){
                    MoreGameData ad = cacheMoreGame.ListAdData[i];
                    this.listAdItem[i].gameObject.SetActive(true);
                    if(i == 0){
                        this.listAdItem[i].SetItem(ad, this.spriteCoin, this);
                    }else{
                        this.listAdItem[i].SetItem(ad, this.spriteCoin, this);
                    }
                }else{
                    this.listAdItem[i].gameObject.SetActive(false);
                }
            }
            if (onLoaded != null) onLoaded();
        }

        #endregion

        #region Getdata

        /// <summary>
        /// Example query with offset 0 and limit 4:
        /// ads/moregames?orientation=…&amp;os=…&amp;limit=4.
        /// </summary>
        void GetAd(int offset, int limit)
        {
            try
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(pathGetMoreGame);
                builder.Append("?orientation=" + AdHelper.GetOrientation().ToString());
                builder.Append("&os=" + AdHelper.GetOS().ToString());
                if (offset != 0)
                {
                    builder.Append("&offset=" + offset.ToString());
                }
                if (limit != 0)
                {
                    builder.Append("&limit=" + limit.ToString());
                }

                // While this is set, LoadMoreGames returns early and ShowMoreGames refuses to
                // show.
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
        /// Handles outcomes the same way as the bubble callback: every path clears isAdLoading,
        /// failures try an unexpired cache before reporting 408 or the HTTP status, and a positive
        /// server code is reported without caching.
        /// </summary>
        void GetAdCallback(HTTPRequest req, HTTPResponse resp)
        {
            this.isAdLoading = false;
            if (resp == null)
            {
                //GetDataFromCache
                if(!this.GetDataFromCache()){
                    if (onFailedToLoad != null) onFailedToLoad(408, "Request Time-out: Network connection problems");
                }
            }
            else if (resp.IsSuccess)
            {
                if (string.IsNullOrEmpty(resp.DataAsText))
                {
                    if(!this.GetDataFromCache()){
                        if (onFailedToLoad != null) onFailedToLoad(408, "Request Time-out: Network connection problems");
                    }
                }
                else
                {
                    try
                    {
                        var json = resp.DataAsText;
                        var response = JsonConvert.DeserializeObject<ServerResponse<MoreGameResponse>>(json);
                        if (response.code > 0)
                        {
                            if (onFailedToLoad != null) onFailedToLoad(response.code, "error = " + response.code);
                            return;
                        }

                        // Stores the unmodified body with a UTC timestamp; each cache read trims
                        // it again in TakeAdData.
                        PlayerPrefs.SetString(MOREGAME_CACHE_TIME, System.DateTime.UtcNow.ToString());
                        PlayerPrefs.SetString(MOREGAME_CACHE, resp.DataAsText);

                        this.TakeAdData(response.data);
                    }
                    catch (Exception e)
                    {
                        if (onFailedToLoad != null) onFailedToLoad(resp.StatusCode, "Exception " + e);
                    }
                }
            }
            else
            {
                //GetDataFromCache
                if(!this.GetDataFromCache()){
                    if (onFailedToLoad != null) onFailedToLoad(resp.StatusCode, resp.Message);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Payload of the more-games endpoint: GroupId for the show and close logs, and ListAdData for
    /// the rows.
    /// </summary>
    public class MoreGameResponse {
        public MoreGameResponse()
        {
        }

        [JsonProperty("1")]
        public string GroupId { get; set; }

        [JsonProperty("2")]
        public List<MoreGameData> ListAdData { get; set; }
    }
}
