/*
 * Requests location data and an IP address; each result or failure comes back through the
 * callbacks set in RegisterListener.
 */
using System;

namespace ALLATRO.Sdk.Services.Interfaces
{
    public interface ILocationManager : IG2Service
    {
        void RegisterListener(
            Action<LocationData> onGetLocationSuccess,
            Action<string> onGetIpSuccess,
            Action<int, string> onGetLocationFail,
            Action<int, string> onGetIpFail);

        void GetLocation();

        void GetIp();
    }
}
