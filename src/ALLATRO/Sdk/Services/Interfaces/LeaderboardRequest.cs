/*
 * JSON body that pairs a list of leaderboard ids under lb_ids with the entries to submit under
 * data.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ALLATRO.Sdk.Services.Interfaces
{
    public class LeaderboardRequest
    {
        public LeaderboardRequest()
        {
        }

        [JsonProperty("lb_ids")]
        public List<string> LeaderBoardIds { get; set; }

        [JsonProperty("data")]
        public List<LeaderboardData> LeaderBoardDatas { get; set; }
    }
}
