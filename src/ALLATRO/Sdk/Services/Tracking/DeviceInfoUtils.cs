// Device queries of the tracker, answered from the engine's SystemInfo.
using System;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Tracking
{
    public static class DeviceInfoUtils
    {
        /// <summary>
        /// The first word of the device model, e.g. "samsung" of "samsung SM-G930F".
        /// </summary>
        public static string GetDeviceManufacturer()
        {
            return SystemInfo.deviceModel.Split(' ')[0];
        }

        /// <summary>
        /// The system name, e.g. "Android" of "Android OS 7.0 / API-24".
        /// </summary>
        public static string GetOperatingSystem()
        {
            return SystemInfo.operatingSystem.Split(' ')[0];
        }

        public static string GetOperatingSystemVersion()
        {
            string os = SystemInfo.operatingSystem;
            int space = os.IndexOf(' ');
            return space < 0 ? string.Empty : os.Substring(space + 1);
        }

        public static string GetDeviceId()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }

        /// <summary>
        /// Off a phone there is no advertising id: the callback gets an empty one, which the caller
        /// ignores.
        /// </summary>
        public static void StartGetAdsId(Action<string> callback)
        {
            callback(string.Empty);
        }
    }
}
