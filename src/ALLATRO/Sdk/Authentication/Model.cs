/*
 * JSON bodies returned by the authentication server, mapped through their JsonProperty names.
 */
using Newtonsoft.Json;

namespace ALLATRO.Sdk.Authentication
{
	public class ResponseToken {
		public ResponseToken() {}

		public ResponseToken(string accessToken, long expTime, long userId) {
			AccessToken = accessToken;
			ExpTime = expTime;
			UserId = userId;
		}

        [JsonProperty("access_token")]
		public string AccessToken { get; set; }

        /// <summary>
        /// Seconds until expiry. The callbacks add it to the current time to get the stored expiry.
        /// </summary>
        [JsonProperty("expires_in")]
		public long ExpTime { get; set; }

        [JsonProperty("user_id")]
		public long UserId { get; set; }
	}

	public class ResponseUserLinkId {
		public ResponseUserLinkId() {
		}

		public ResponseUserLinkId(long userId, string securityCode, long expTime) {
			UserId = userId;
			SecurityCode = securityCode;
			ExpTime = expTime;
		}

		[JsonProperty("user_id")]
		public long UserId { get; set; }

		/// <summary>
		/// This key must match the server's spelling exactly, or SecurityCode deserializes as null.
		/// </summary>
		[JsonProperty("securiry_code")]
		public string SecurityCode { get; set; }

		[JsonProperty("expires_in")]
		public long ExpTime { get; set; }
	}


}
