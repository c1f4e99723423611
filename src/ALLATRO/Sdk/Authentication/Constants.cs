/*
 * Fixed header names, status codes, PlayerPrefs keys and request paths used by AuthManager.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

namespace ALLATRO.Sdk.Authentication
{
	// Constant define
	public class Constants {
		public const string CONTENT_TYPE = "Content-Type";
		public const string API_KEY = "Api-Key";

		/// <summary>
		/// Reported to callers when a request cannot be built or sent (400) or when no response
		/// arrives (408).
		/// </summary>
		public const int HTTP_REQUEST_BAD_REQUEST = 400;
		public const int HTTP_REQUEST_TIMEOUT = 408;

		/// <summary>
		/// PlayerPrefs keys shared by GetAccessToken and the token callbacks. Changing a value here
		/// orphans data saved under the old key.
		/// </summary>
		public const string TOKEN_EXPIRES = "token_expires";
		public const string ACCESS_TOKEN = "access_token";
		public const string USER_ID = "user_id";
		public const string PROVIDER_KEY = "provider_key";

		public const string GET_ACCESS_TOKEN_PATH = "auth/gettoken/";
		public const string GET_LINK_ID_CODE_PATH = "auth/getcode/";
		public const string GET_LINK_ID_PATH = "auth/linkid/";

		public const string AUTHEN_SERVER_REAL = "34a3380baca07f3b8790b2ea43923ac3.QHpW6l53upGNRF1JHnetNjFyi2xjR/fPrputtigJUKY=";
		public const string AUTHEN_SERVER_SANDBOX = "4be4a4cc407ba451f105b48c418df878.s+k6N6AAc/xyh5oEcp2UVphnqFwzZ6utfyLY48DCRQ79yQOSaHRIlTFmrw8QfMKe";
	}
}
