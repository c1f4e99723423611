/*
 * JSON shape of location details: region, city, IP address, country code and country name, each a
 * string bound to a snake_case key.
 */
using Newtonsoft.Json;

namespace ALLATRO.Sdk.Services.Interfaces
{
    public class LocationData
    {
        public LocationData()
        {
        }

        [JsonProperty("region")]
        public string Region { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("ip_address")]
        public string IpAddress { get; set; }

        [JsonProperty("country_code")]
        public string CountryCode { get; set; }

        [JsonProperty("country_name")]
        public string CountryName { get; set; }
    }
}
