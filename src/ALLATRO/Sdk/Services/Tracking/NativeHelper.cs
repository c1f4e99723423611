/*
 * Reads and writes data on an Android Java class through Unity's AndroidJavaClass bridge, caching
 * that class and the application context in static fields that are created on first use. Every
 * call that reaches Java is wrapped in a try block that swallows any exception, so a failure
 * leaves the caller with a default value or no effect.
 */
using System;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Tracking
{
	public class NativeHelper
	{
		private static AndroidJavaObject androidContext;
		private static AndroidJavaClass androidG2SdkData;
		
		private static AndroidJavaClass GetAndroidG2SdkData()
		{
			// Created once and reused by every later call.
			if (androidG2SdkData == null)
			{
				androidG2SdkData = new AndroidJavaClass("com.g2.miralio.sdk.G2SdkData");
			}

			return androidG2SdkData;
		}
		
		private static AndroidJavaObject GetAndroidContext()
		{
			if (androidContext == null)
			{
				// The application context comes from UnityPlayer's current activity and is cached,
				// so the lookup runs only once.
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
				androidContext = activity.Call<AndroidJavaObject>("getApplicationContext");
			}

			return androidContext;
		}
		
		
		public static void Init(string clientKey, string gameObjectName, string methodName)
		{
			try
			{
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Copies the Java static "referrer" into deviceInfo through SaveUtm; on failure deviceInfo
		/// is left unchanged.
		/// </summary>
		public static void GetUtm(DeviceInfo deviceInfo)
		{
			try
			{
				AndroidJavaClass unity = GetAndroidG2SdkData();
				deviceInfo.SaveUtm(unity.GetStatic<string>("referrer"));
			}
			catch (Exception)
			{
			}
		}
		
		public static void CacheDataToNative(string deviceModel, string manufacturer, string operatingSystemVersion, string gameVersion)
		{
			try
			{
				AndroidJavaClass unity = GetAndroidG2SdkData();
				// The Java method takes the application context first, then the four strings in
				// this order.
				unity.CallStatic("cacheData",GetAndroidContext(),deviceModel, manufacturer, operatingSystemVersion, gameVersion);
			}
			catch (Exception)
			{
			}
		}

		public static void CacheAdsId(string adsId)
		{
			try
			{
				AndroidJavaClass unity = GetAndroidG2SdkData();
				unity.CallStatic("cacheAdsId", GetAndroidContext(), adsId);
			}
			catch (Exception)
			{
			}
		}

		public static void CacheDeviceToken(string deviceToken)
		{
			try
			{
				AndroidJavaClass unity = GetAndroidG2SdkData();
				unity.CallStatic("cacheDeviceToken", GetAndroidContext(), deviceToken);
			}
			catch (Exception)
			{
			}
		}

		

		public static bool IsStartFromNotification()
		{
			// Stays false if the Java field cannot be read.
			var res = false;
			try
			{
				AndroidJavaClass unity = GetAndroidG2SdkData();
				 res = unity.GetStatic<bool>("isStartFromNotification");
			}
			catch (Exception)
			{
			}

			return res;
		}

		public static string GetNotificationTime()
		{
			// The fallback is whole seconds since the Unix epoch in UTC, e.g. 90 seconds past
			// midnight on 1970-01-01 gives "90".
			DateTime sTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			var time = ((long) (DateTime.UtcNow - sTime).TotalSeconds).ToString();
			try
			{
				AndroidJavaClass unity = GetAndroidG2SdkData();
				time =  unity.GetStatic<string>("notificationTime");
			}
			catch (Exception)
			{
			}

			return time;
		}

		public static string GetNoticeId()
		{
			// Stays empty if the Java field cannot be read.
			var res = string.Empty;
			try
			{
				AndroidJavaClass unity = GetAndroidG2SdkData();
				res =  unity.GetStatic<string>("noticeId");
			}
			catch (Exception)
			{
			}

			return res;
		}
	}
}
