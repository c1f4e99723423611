/*
 * Event payload for JSON serialization with Newtonsoft.Json, whose JsonProperty attributes set the
 * wire names; strings default to empty and hitType to "event".
 */
using Newtonsoft.Json;

namespace ALLATRO.Sdk.Services.Tracking
{
    public class GATrackingModel
    {
        [JsonProperty("gaTrackingId")]
        public string trackingId = string.Empty;

        [JsonProperty("gaClientId")]
        public string clientId = string.Empty;

        [JsonProperty("hitType")]
        public string hitType = "event";

        [JsonProperty("category")]
        public string category = string.Empty;

        [JsonProperty("action")]
        public string action = string.Empty;

        [JsonProperty("label")]
        public string label = string.Empty;

        [JsonProperty("value")]
        public long value;
    }
}
