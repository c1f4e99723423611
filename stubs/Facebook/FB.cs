// Stand-in for the Facebook SDK for Unity: FB stays signed out; Init completes and logins answer cancelled, on the frame loop. Not the real library.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn
		{
			// Always false in this stub, while the SDK reports whether a user is signed in.
			get { return false; }
		}

		public static void Init(InitDelegate onInitComplete)
		{
			EngineHost.Post(() =>
			{
				IsInitialized = true;
				if (onInitComplete != null)
				{
					onInitComplete();
				}
			});
		}

		public static void ActivateApp()
		{
		}

		public static void LogOut()
		{
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			// No login dialog appears: every login is answered as cancelled, through the frame
			// loop.
			Answer(callback, new FacebookResult(true, "Facebook login is not available"));
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			Answer(callback, new FacebookResult(true, "Facebook login is not available"));
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			Answer(callback, new FacebookResult(false, "Not logged in"));
		}

		public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
		{
			Answer(callback, new FacebookResult(false, null));
		}

		private static void Answer<T>(FacebookDelegate<T> callback, T result) where T : IResult
		{
			if (callback != null)
			{
				EngineHost.Post(() => callback(result));
			}
		}
	}

	internal class FacebookResult : ILoginResult, IGraphResult, IAppLinkResult
	{
		public FacebookResult(bool cancelled, string error)
		{
			Cancelled = cancelled;
			Error = error;
			RawResult = string.Empty;
			Url = string.Empty;
			ResultDictionary = new Dictionary<string, object>();
		}

		public string Error { get; private set; }
		public IDictionary<string, object> ResultDictionary { get; private set; }
		public string RawResult { get; private set; }
		public bool Cancelled { get; private set; }
		public AccessToken AccessToken { get { return null; } }
		public IList<object> ResultList { get { return null; } }
		public Texture2D Texture { get { return null; } }
		public string Url { get; private set; }
		public string TargetUrl { get { return string.Empty; } }
		public string Ref { get { return string.Empty; } }
		public IDictionary<string, object> Extras { get { return null; } }
	}

	public class AccessToken
	{
	}
}
