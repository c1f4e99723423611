// The SDK's hub: keeps the client key and the registered services, and builds the requests to the SDK server.
using System;
using System.Collections.Generic;
using ALLATRO.Sdk.Services.Ads;
using ALLATRO.Sdk.Services.Interfaces;
using BestHTTP;

namespace ALLATRO.Sdk.Services.Manager
{
    /// <summary>
    /// Services register themselves under their ServiceType in Awake and leave in OnDestroy. The
    /// requests go to serverAddress, which points at this machine unless the start changes it.
    /// </summary>
    public class SdkManager : IServiceManager
    {
        /// <summary>
        /// The SDK server's base address. It is read from the environment variable SDK_SERVER_ADDRESS
        /// and defaults to a port on this machine; the start may set it before the first request.
        /// </summary>
        public static string serverAddress = Environment.GetEnvironmentVariable("SDK_SERVER_ADDRESS") ?? "http://127.0.0.1:8090/";

        private static SdkManager instance;
        private static string clientKey;
        private static bool isSandbox;
        private static bool isInitialized;

        private readonly Dictionary<ServiceType, object> services = new Dictionary<ServiceType, object>();

        public static SdkManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SdkManager();
                }
                return instance;
            }
        }

        public static void Init(string clientKey, bool isSandbox)
        {
            SdkManager.clientKey = clientKey;
            SdkManager.isSandbox = isSandbox;
            isInitialized = true;
        }

        public static bool IsSandbox()
        {
            return isSandbox;
        }

        public void RegisterService(ServiceType serviceType, object service)
        {
            services[serviceType] = service;
        }

        /// <summary>
        /// Only the registered object itself is removed, so a destroyed duplicate leaves the live
        /// service in place.
        /// </summary>
        public void UnregisterService(ServiceType serviceType, object service)
        {
            object registered;
            if (services.TryGetValue(serviceType, out registered) && registered == service)
            {
                services.Remove(serviceType);
            }
        }

        public AdManager AdsManager
        {
            get { return GetService(ServiceType.ADVERTISEMENT) as AdManager; }
        }

        public IMoreGamesManager MoreGamesManager
        {
            get { return GetService(ServiceType.MORE_GAME) as IMoreGamesManager; }
        }

        public ILeaderboardManager LeaderboardManager
        {
            get { return GetService(ServiceType.LEADERBOARD) as ILeaderboardManager; }
        }

        public ILocationManager LocationManager
        {
            get { return GetService(ServiceType.LOCATION) as ILocationManager; }
        }

        public ITrackingManager TrackingManager
        {
            get { return GetService(ServiceType.TRACKING) as ITrackingManager; }
        }

        /// <summary>
        /// Returns false before Init, and the callers then report "Sdk manager is not initialized".
        /// The route has no leading slash and is appended to serverAddress.
        /// </summary>
        public bool PrepareRequest(string route, HTTPMethods method, OnRequestFinishedDelegate callback, out HTTPRequest request)
        {
            request = null;
            if (!isInitialized)
            {
                return false;
            }
            string address = serverAddress.EndsWith("/") ? serverAddress : serverAddress + "/";
            request = new HTTPRequest(new Uri(address + route), method, callback);
            request.AddHeader("Client-Key", clientKey);
            return true;
        }

        private object GetService(ServiceType serviceType)
        {
            object service;
            services.TryGetValue(serviceType, out service);
            return service;
        }
    }
}
