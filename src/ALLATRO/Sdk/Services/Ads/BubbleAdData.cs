/*
 * Ad record read with Newtonsoft.Json, where the JSON keys "1" to "5" map to image url, store url,
 * id, bundle id and reward.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ALLATRO.Sdk.Services.Ads
{
    public class BubbleAdData
    {
        [JsonProperty("1")]
        public string ImgUrl { get; set; }
        [JsonProperty("2")]
        public string StoreUrl { get; set; }
        [JsonProperty("3")]
        public string GetId { get; set; }
        [JsonProperty("4")]
        public string BundleId { get; set; }
        [JsonProperty("5")]
        public int Reward { get; set; }
    }
}
