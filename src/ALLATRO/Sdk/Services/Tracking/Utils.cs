using UnityEngine;

namespace ALLATRO.Sdk.Services.Tracking
{
	public class Utils
	{
		public static DeviceType GetDeviceType()
		{
			var deviceType = DeviceType.WEB;
#if UNITY_ANDROID
			deviceType = DeviceType.ANDROID;
#elif UNITY_IOS
        deviceType = DeviceType.IOS;
        Debug.Log("DEVICE TYPE IS IOS");
#endif
			return deviceType;
		}
	}
}
