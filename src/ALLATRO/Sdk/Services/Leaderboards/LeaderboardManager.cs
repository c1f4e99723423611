/*
 * Fetches and submits leaderboard entries over HTTP through SdkManager and reports results through
 * a single set of registered callbacks. Awake keeps one live instance across scenes and registers
 * it as the leaderboard service; any duplicate destroys its GameObject. The first LoadLeaderboard
 * call of the session fixes a default query: later calls with exactly that query are answered from
 * a copy held in memory for up to 60 minutes unless refresh is forced, while any other query
 * always goes to the server. Failures before sending are reported as 400, a missing response as
 * 408, and server errors with their HTTP status.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using Newtonsoft.Json;
using UnityEngine;
using BestHTTP;

namespace ALLATRO.Sdk.Services.Leaderboards
{
    /// <summary>
    /// Class đảm nhiệm chức năng kết nối đến server lưu trữ thông tin xếp hạng.
    /// </summary>
    public class LeaderboardManager : MonoBehaviour, ILeaderboardManager
    {
        /// <summary>
        /// Set by the first instance to wake; later instances compare themselves with it and
        /// destroy themselves.
        /// </summary>
        private static LeaderboardManager Instance { get; set; }

        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                // Keeps the component across scene loads, so the cached ranking and the callbacks
                // survive.
                DontDestroyOnLoad(this);
                SdkManager.Instance.RegisterService(ServiceType.LEADERBOARD, this);
            }
            else if (this != Instance)
            {
                // Destroys the whole GameObject, not just this component.
                Destroy(gameObject);
            }
        }

        private void OnDestroy()
        {
            SdkManager.Instance.UnregisterService(ServiceType.LEADERBOARD, this);
        }

        /// <summary>
        /// One slot for each outcome; a later RegisterListener replaces the earlier callbacks, and
        /// each slot is null-checked before use.
        /// </summary>
        Action onSaveSuccess;
        Action<int, String> onSaveFail;
        Action<List<LeaderboardData>> onLoadSuccess;
        Action<int, String> onLoadFail;

        /// <summary>
        /// Đăng ký callback cho các sự kiện để nhận kết quả sau khi thực hiện xong request.
        /// </summary>
        public void RegisterListener(
        Action onSaveSuccess, Action<int, String> onSaveFail,
        Action<List<LeaderboardData>> onLoadSuccess, Action<int, String> onLoadFail)
        {
            this.onSaveSuccess = onSaveSuccess;
            this.onSaveFail = onSaveFail;
            this.onLoadSuccess = onLoadSuccess;
            this.onLoadFail = onLoadFail;
        }


        #region LÁY DANH SÁCH XẾP HẠNG

        /// <summary>
        /// Parameters of the session's first load; only a load matching all three is served from,
        /// or saved into, the cache.
        /// </summary>
        string firstRequestLeaderboardId;
        int firstRequestOffset;
        int firstRequestLimit;

        /// <summary>
        /// Server quy định thời gian lưu trữ kết quả xuống local là 60 phút.
        /// </summary>
        private const int storageDuration = 60;
        /// <summary>
        /// Last server result for the default query; lastUpdateRankingDefault holds the
        /// DateTime.Now of its arrival.
        /// </summary>
        private List<LeaderboardData> listRankingDefaultInStorage;
        private DateTime lastUpdateRankingDefault;
        private bool isFirstTimeGetRankingInThisSession = true;
        private bool isLoadingDefault;
        private bool isLoading;

        public void LoadLeaderboard(string lbId, int offset = 0, int limit = 0, bool isRefresh = false)
        {
            // Lần đầu tiên lấy ranking, luôn gửi request lên server. Lưu lại params lúc request.
            if (isFirstTimeGetRankingInThisSession)
            {
                isFirstTimeGetRankingInThisSession = false;
                firstRequestLeaderboardId = lbId;
                firstRequestOffset = offset;
                firstRequestLimit = limit;
                isLoadingDefault = true;
            }
            // Nếu chưa hề có kết quả trả về đúng params như lần đầu tiên,
            else if (lbId.Equals(firstRequestLeaderboardId) && offset == firstRequestOffset
                && limit == firstRequestLimit && offset == firstRequestOffset)
            {
                isLoadingDefault = true;
                // Nếu ko bắt buộc refresh, ưu tiên lấy local storage.
                // Chỉ gửi request trực tiếp đến server trong 3 trường hợp: <1> Ép refresh <2> Thời gian quá hạn lưu trữ local; <3> Rỗng dữ liệu;
                if (!isRefresh && listRankingDefaultInStorage != null && listRankingDefaultInStorage.Count > 0
                        && DateTime.Compare(DateTime.Now, lastUpdateRankingDefault.AddMinutes(storageDuration)) < 0)
                {
                    if (onLoadSuccess != null)
                        onLoadSuccess.Invoke(listRankingDefaultInStorage);
                    return;
                }
            }
            else
            {
                // Any other query is fetched fresh, and its result is not cached.
                isLoadingDefault = false;
            }
            // The argument order is limit, then offset, as GetNewLeaderboard declares them.
            GetNewLeaderboard(lbId, limit, offset);
        }

        const String routeLoad = "leaderboard";

        private void GetNewLeaderboard(string lbId, int limit, int offset)
        {
            try
            {
                // Builds a relative route; for lbId "abc", limit 10 and offset 0 it gives
                // leaderboard?lb=abc&limit=10&offset=0.
                StringBuilder sb = new StringBuilder();
                sb.Append(routeLoad);
                sb.Append("?lb=" + lbId);
                sb.Append("&limit=" + limit);
                sb.Append("&offset=" + offset);

                HTTPRequest request;
                // When PrepareRequest returns false the failure is reported at once as 400;
                // otherwise the result arrives later in GetLeaderboardCallback.
                if (SdkManager.Instance.PrepareRequest(sb.ToString(), HTTPMethods.Get, GetLeaderboardCallback, out request))
                {
                    request.Send();
                    isLoading = true;
                }
                else if (onLoadFail != null)
                {
                    onLoadFail(400, "Sdk manager is not initialized");
                }
            }
            catch (Exception)
            {
                // Any exception while building or sending is reported as 400 instead of reaching
                // the caller.
                if (onLoadFail != null)
                    onLoadFail(400, "Bad request");
            }
        }

        private void GetLeaderboardCallback(HTTPRequest req, HTTPResponse resp)
        {
            isLoading = false;

            // A null response is treated as a network timeout, 408.
            if (resp == null)
            {
                if (onLoadFail != null)
                    onLoadFail(408, "Request Time-out: Network connection problems");
            }
            else if (resp.IsSuccess)
            {
                if (String.IsNullOrEmpty(resp.DataAsText) && onLoadFail != null)
                    onLoadFail(408, "Request Time-out: Network connection problems");
                try
                {
                    // The list comes wrapped in a ServerResponse envelope; only its data field is
                    // used here, and the envelope's own status is not checked.
                    ServerResponse<List<LeaderboardData>> data = JsonConvert.DeserializeObject<ServerResponse<List<LeaderboardData>>>(resp.DataAsText);

                    // Lưu lại danh sách Top default load mỗi lần kết nối tại local ->Phục vụ cho trường hợp ko refresh.
                    if (isLoadingDefault)
                    {
                        // isLoadingDefault as set by the latest LoadLeaderboard call decides
                        // whether this result replaces the cache and its timestamp.
                        lastUpdateRankingDefault = DateTime.Now;
                        listRankingDefaultInStorage = data.data;
                    }

                    if (onLoadSuccess != null)
                        onLoadSuccess(data.data);
                }
                catch (Exception)
                {
                    // A body that fails to parse is reported with the HTTP status, even though
                    // that status was a success.
                    if (onLoadFail != null)
                        onLoadFail(resp.StatusCode, "Request is successful, but Json deserialize object fail");
                }
            }
            else if (onLoadFail != null)
            {
                // For a non-success status, the status and message are passed straight through.
                onLoadFail(resp.StatusCode, resp.Message);
            }
        }

        #endregion


        #region LƯU KẾT QUẢ NGƯỜI CHƠI
        /// <summary>
        /// Gửi request lên server để lưu kết quả submit của người chơi. Callback trả ra danh sách xếp hạng của player vừa submit là rất quan trọng.
        /// </summary>
        const String routeSave = "leaderboard";
        /// <summary>
        /// Sends a single entry for this player to every id in lbIds in one JSON POST; a null or
        /// empty list returns without any callback.
        /// </summary>
        public void SavePlayerLeaderboardData(List<string> lbIds, long userId, string userName, long value, string location="", Dictionary<string, object> data = null)
        {
            try
            {
                if (lbIds == null || lbIds.Count == 0)
                    return;
                HTTPRequest request;
                if (SdkManager.Instance.PrepareRequest(routeSave, HTTPMethods.Post, SavePlayerDataCallback, out request))
                {
                    request.AddHeader("Content-Type", "application/json");

                    LeaderboardRequest savePlayerRequest = new LeaderboardRequest();
                    savePlayerRequest.LeaderBoardIds = lbIds;
                    List<LeaderboardData> list = new List<LeaderboardData>();
                    list.Add(new LeaderboardData(userId, userName, value, location, data));
                    savePlayerRequest.LeaderBoardDatas = list;

                    Debug.Log(JsonConvert.SerializeObject(savePlayerRequest));
                    // The body is the UTF-8 JSON of the request object, matching the Content-Type
                    // header set above.
                    request.RawData = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(savePlayerRequest));
                    request.Send();
                }
                else if (onSaveFail != null)
                {
                    onSaveFail(400, "Sdk manager is not initialized");
                }
            }
            catch (Exception)
            {
                if (onSaveFail != null)
                    onSaveFail(400, "Bad request");
            }
        }

        private void SavePlayerDataCallback(HTTPRequest req, HTTPResponse resp)
        {
            if (resp == null)
            {
                if (onSaveFail != null)
                    onSaveFail(408, "Request Time-out: Network connection problems");
            }
            else if (resp.IsSuccess)
            {
                // A success status with an empty body still counts as a failure and is reported as
                // 408.
                if (String.IsNullOrEmpty(resp.DataAsText))
                {
                    if (onSaveFail != null)
                        onSaveFail(408, "Response null");
                    return;
                }

                // The body is not parsed, so success carries no data.
                if (onSaveSuccess != null)
                    onSaveSuccess();
            }
            else if (onSaveFail != null)
            {
                onSaveFail(resp.StatusCode, resp.Message);
            }
        }
        #endregion
    }
}
