/*
 * JSON shape of a leaderboard entry; unlike LeaderboardData it uses the key user_name and carries
 * no extra data dictionary.
 */
using Newtonsoft.Json;

namespace ALLATRO.Sdk.Services.Interfaces
{
    public class LeaderboardDocument
    {
        public LeaderboardDocument()
        {
        }

        [JsonProperty("user_id")]
        public long UserId { get; set; }

        [JsonProperty("user_name")]
        public string UserName { get; set; }

        [JsonProperty("value")]
        public long Value { get; set; }

        [JsonProperty("location")]
        public string Location { get; set; }
    }
}
