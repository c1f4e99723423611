/*
 * Value pair of a url and an impression count, set together through the constructor.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ALLATRO.Sdk.Services.Ads
{
    public struct BlacklistData
    {
        public string url;
        public int impressions;

        public BlacklistData(string url, int impressions)
        {
            this.url = url;
            this.impressions = impressions;
        }
    }
}
