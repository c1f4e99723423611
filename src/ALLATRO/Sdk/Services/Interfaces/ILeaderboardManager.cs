/*
 * Contract for reading and writing leaderboard scores. Results come back through the four
 * callbacks passed to RegisterListener: a load delivers a list of entries, and a failure delivers
 * a code and a message. A single save call sends one value for a user to several leaderboard ids,
 * with location and extra data optional.
 */
using System;
using System.Collections.Generic;

namespace ALLATRO.Sdk.Services.Interfaces
{
    public interface ILeaderboardManager : IG2Service
    {
        void RegisterListener(
            Action onSaveSuccess,
            Action<int, string> onSaveFail,
            Action<List<LeaderboardData>> onLoadSuccess,
            Action<int, string> onLoadFail);

        void LoadLeaderboard(
            string leaderboardId,
            int offset = 0,
            int limit = 0,
            bool isRefresh = false);

        void SavePlayerLeaderboardData(
            List<string> leaderboardIds,
            long userId,
            string userName,
            long value,
            string location = "",
            Dictionary<string, object> data = null);
    }
}
