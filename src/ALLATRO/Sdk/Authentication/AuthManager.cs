/*
 * Gets and caches access tokens from the SDK's authentication server and links accounts by
 * security code, all through BestHTTP requests. GetAccessToken reuses the token, expiry and user
 * id held in PlayerPrefs. It requests a new token when renewal is asked for, the provider key
 * differs from the stored one, or the token is missing or expired. Results reach callers only
 * through the public delegate fields. Each success and failure path checks its delegate for null
 * and otherwise does nothing, so the delegates must be set before a call.
 */
using System;
using System.Text;
using UnityEngine;
using Newtonsoft.Json;
using BestHTTP;

namespace ALLATRO.Sdk.Authentication
{
	public class AuthManager 
	{
        public OnGetAccessTokenSuccessListener onGetAccessTokenSuccess;
		public OnError onGetAccessTokenFail;
		public OnGetLinkIdCodeSuccessListener onGetLinkIdCodeSuccess;
		public OnError onGetLinkIdCodeFail;
        public OnGetAccessTokenSuccessListener onAuthLinkIdCodeSuccess;
		public OnError onAuthLinkIdCodeFail;

		private string apiKey;
		private string hostAddress = string.Empty;

		public AuthManager(string apiKey, string configPassword, bool isSandbox = false) 
		{
			this.apiKey = apiKey;
			// The request paths are appended without a separator, so the host returned here needs
			// its own trailing slash.
			hostAddress = Utils.GetUrl(configPassword, isSandbox);
		}

		public void GetAccessToken(Provider provider, string providerKey, bool renew)
		{
			GetAccessToken(provider, providerKey, string.Empty, renew);
		}

		public void GetAccessToken(Provider provider, string providerKey, string uniqueID, bool renew) 
		{
			var existProviderKey = PlayerPrefs.GetString(Constants.PROVIDER_KEY, string.Empty);
			// A null or empty id falls back to Utils.GetUniqueID().
			if (string.IsNullOrEmpty(uniqueID))
			{
				uniqueID = Utils.GetUniqueID();
			}

			if (renew || !existProviderKey.Equals(providerKey))
			{
				GetNewAccessToken(provider, providerKey, uniqueID);
			}
			else 
			{
				string accessTokenExpires = PlayerPrefs.GetString(Constants.TOKEN_EXPIRES, string.Empty);
				string accessToken = PlayerPrefs.GetString(Constants.ACCESS_TOKEN, string.Empty);
				// A missing user id reads as 0. A stored value that is not a number makes
				// long.Parse throw to the caller.
				long userId = long.Parse(PlayerPrefs.GetString(Constants.USER_ID, "0"));
				
				// is empty or expires
				if (string.IsNullOrEmpty(accessTokenExpires) || 
				string.IsNullOrEmpty(accessToken) ||
				DateTime.Compare(DateTime.Now, Convert.ToDateTime(accessTokenExpires)) > 0)
				{
					// Reached when the expiry or the token is empty, or when the stored expiry is
					// past. The expiry is parsed with Convert.ToDateTime in the current culture
					// and compared with local time. For example, a token stored as expiring at
					// 11:00 and checked at 11:05 triggers a new request.
					GetNewAccessToken(provider, providerKey, uniqueID);
				}
				else if (onGetAccessTokenSuccess != null) 
				{
					// token exist and not expires
					onGetAccessTokenSuccess(accessToken, userId);
				}
			}
		}

		private void GetNewAccessToken(Provider provider, string providerKey, string uniqueID) 
		{
			try
			{
				// The os parameter is fixed at 0 for every request.
				int os = 0;
                StringBuilder sb = new StringBuilder();
				sb.Append(hostAddress);
				sb.Append(Constants.GET_ACCESS_TOKEN_PATH);
				sb.Append("?provider=" + (int) provider);
				sb.Append("&providerKey=" + providerKey);
				sb.Append("&os=" + os);
				sb.Append("&deviceId=" + uniqueID);
                // Logs only the host and path, not the query holding the provider key and device
                // id.
                Debug.Log(hostAddress + Constants.GET_ACCESS_TOKEN_PATH);
                HTTPRequest request = new HTTPRequest(new Uri(sb.ToString()), HTTPMethods.Get, (req, resp) =>
                {
                    if (resp != null && resp.IsSuccess)
                    {
                        // The provider key is saved only on success. After a failed request, the
                        // next GetAccessToken with this key still sees a mismatch and requests
                        // again instead of reading the cache.
                        PlayerPrefs.SetString(Constants.PROVIDER_KEY, providerKey);
                    }
                    GetAccessTokenCallback(req, resp);
                });
                request.AddHeader(Constants.CONTENT_TYPE, "application/x-www-form-urlencoded");
				request.AddHeader(Constants.API_KEY, apiKey);
				request.Send();
			}
			catch (Exception exception)
			{
				if (onGetAccessTokenFail != null)
				{
					// Failures while building or sending the request are reported as 400 with the
					// exception text, not as a network error.
					onGetAccessTokenFail(Constants.HTTP_REQUEST_BAD_REQUEST, "Bad Request", "Exception " + exception);
				}
			}
		}

		public void GetLinkIdCode(long userId)
		{
			try
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(hostAddress);
				sb.Append(Constants.GET_LINK_ID_CODE_PATH);
				sb.Append("?userId=" + userId);
				Debug.Log(sb.ToString());
				HTTPRequest request = new HTTPRequest(new Uri(sb.ToString()), HTTPMethods.Get, GetLinkIdCodeCallback);
				request.AddHeader(Constants.CONTENT_TYPE, "application/x-www-form-urlencoded");
				request.AddHeader(Constants.API_KEY, apiKey);
				request.Send();
			}
			catch (Exception exception)
			{
				if (onGetLinkIdCodeFail != null)
				{
					onGetLinkIdCodeFail(Constants.HTTP_REQUEST_BAD_REQUEST, "Bad Request", "Exception " + exception);
				}
			}
		}

        public void AuthLinkId(string securityCode, Provider provider, string providerKey, string uniqueID = null) 
		{
			if (string.IsNullOrEmpty(uniqueID)) 
			{
				uniqueID = Utils.GetUniqueID();
			}

			try 
			{
				// Unlike the token and code requests, this one is a POST that carries its values
				// as form fields.
				HTTPRequest request = new HTTPRequest(new Uri(hostAddress + Constants.GET_LINK_ID_PATH), HTTPMethods.Post, AuthLinkIdCallback);
				request.AddHeader(Constants.CONTENT_TYPE, "application/x-www-form-urlencoded");
				request.AddHeader(Constants.API_KEY, apiKey);

				request.AddField("securityCode", securityCode);
				request.AddField("provider", ((int)provider).ToString());
				request.AddField("providerKey", providerKey);
				request.AddField("deviceId", uniqueID);

				request.Send();
			}
			catch (Exception exception)
			{
				if (onAuthLinkIdCodeFail != null)
				{
					onAuthLinkIdCodeFail(Constants.HTTP_REQUEST_BAD_REQUEST, "Bad Request", "Exception " + exception);
				}
			}
		}

		private void GetAccessTokenCallback(HTTPRequest request, HTTPResponse response)
		{
			// A null response is treated as a network failure and reported as 408.
			if (response == null) 
			{
				if (onGetAccessTokenFail != null)
				{
					onGetAccessTokenFail(Constants.HTTP_REQUEST_TIMEOUT, "Request Time-out", "Network connection problems");
				}
				return;
			}

			if (response.IsSuccess) 
			{
				// ExpTime is in seconds. For example, expires_in 3600 received at 10:00 stores an
				// expiry of 11:00 local time. The expiry is written in the current culture's date
				// format, which GetAccessToken parses back.
				ResponseToken responseToken = JsonConvert.DeserializeObject<ResponseToken>(response.DataAsText);
                // store token
                PlayerPrefs.SetString(Constants.TOKEN_EXPIRES, DateTime.Now.AddSeconds(responseToken.ExpTime).ToString());
                PlayerPrefs.SetString(Constants.ACCESS_TOKEN, responseToken.AccessToken);
                PlayerPrefs.SetString(Constants.USER_ID, responseToken.UserId.ToString());

				if (onGetAccessTokenSuccess != null)
				{
					onGetAccessTokenSuccess(responseToken.AccessToken, responseToken.UserId);
				}
			} 
            else 
			{
				if (onGetAccessTokenFail != null)
				{
					// Server failures pass the HTTP status, message and raw body through
					// unchanged.
					onGetAccessTokenFail(response.StatusCode, response.Message, response.DataAsText);
				}
            }
		}

		private void GetLinkIdCodeCallback(HTTPRequest request, HTTPResponse response)
		{
			if (response == null) 
			{
				if (onGetLinkIdCodeFail != null)
				{
					onGetLinkIdCodeFail(Constants.HTTP_REQUEST_TIMEOUT, "Request Time-out", "Network connection problems");
				}
				return;
			}

			if (response.IsSuccess) 
			{
				ResponseUserLinkId responseUserLink = JsonConvert.DeserializeObject<ResponseUserLinkId>(response.DataAsText);

				if (onGetLinkIdCodeSuccess != null)
				{
					// Only the security code reaches the caller; the user id and expiry in the
					// response are not used.
					onGetLinkIdCodeSuccess(responseUserLink.SecurityCode);
				}
			}
			else 
			{
				if (onGetLinkIdCodeFail != null)
				{
					onGetLinkIdCodeFail(response.StatusCode, response.Message, response.DataAsText);
				}
			}
		}

		private void AuthLinkIdCallback(HTTPRequest request, HTTPResponse response)
		{
			if (response == null) 
			{
				if (onAuthLinkIdCodeFail != null)
				{
					onAuthLinkIdCodeFail(Constants.HTTP_REQUEST_TIMEOUT, "Request Time-out", "Network connection problems");
				}
				return;
			}

			if (response.IsSuccess)
			{
				ResponseToken responseToken = JsonConvert.DeserializeObject<ResponseToken>(response.DataAsText);
				// Stores the token the same way GetAccessTokenCallback does but leaves the stored
				// provider key unchanged. A later GetAccessToken with a key that differs from the
				// stored one therefore still requests a new token.
				PlayerPrefs.SetString(Constants.TOKEN_EXPIRES, DateTime.Now.AddSeconds(responseToken.ExpTime).ToString());
                PlayerPrefs.SetString(Constants.ACCESS_TOKEN, responseToken.AccessToken);
                PlayerPrefs.SetString(Constants.USER_ID, responseToken.UserId.ToString());

				if (onAuthLinkIdCodeSuccess != null)
				{
					onAuthLinkIdCodeSuccess(responseToken.AccessToken, responseToken.UserId);
				}
			}
			else 
			{
				if (onAuthLinkIdCodeFail != null)
				{
					onAuthLinkIdCodeFail(response.StatusCode, response.Message, response.DataAsText);
				}
			}
		}
	}
}
