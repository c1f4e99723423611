/*
 * JSON shape of one leaderboard entry; each property is bound to a snake_case key through
 * Newtonsoft.Json, and the parameterless constructor lets the serializer create instances.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ALLATRO.Sdk.Services.Interfaces
{
    public class LeaderboardData
    {
        public LeaderboardData()
        {
        }

        public LeaderboardData(long userId, string userName, long value, string location, Dictionary<string, object> data)
        {
            UserId = userId;
            Username = userName;
            Value = value;
            Location = location;
            Data = data;
        }

        [JsonProperty("user_id")]
        public long UserId { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("value")]
        public long Value { get; set; }

        [JsonProperty("location")]
        public string Location { get; set; }

        /// <summary>
        /// Extra key-value pairs sent with the entry; values are untyped objects.
        /// </summary>
        [JsonProperty("data")]
        public Dictionary<string, object> Data { get; set; }
    }
}
