/*
 * JSON snapshot of one user's saved data, with a check that it belongs to a given user and player.
 */
using Newtonsoft.Json;

namespace ALLATRO.Sdk.Services.Interfaces
{
    public class Snapshot
    {
        public Snapshot()
        {
        }

        [JsonProperty("user_id")]
        public long userId { get; set; }

        [JsonProperty("player_id")]
        public int playerId { get; set; }

        [JsonProperty("version")]
        public long version { get; set; }

        [JsonProperty("data")]
        public object data { get; set; }

        /// <summary>
        /// Returns true only when both ids match, version is zero or more, and data is present; for
        /// example, a version of -1 or a null data field returns false.
        /// </summary>
        public bool IsValid(long userId, int playerId)
        {
            if (this.userId != userId || this.playerId != playerId || this.version < 0L || this.data == null)
            {
                return false;
            }

            return true;
        }
    }
}
