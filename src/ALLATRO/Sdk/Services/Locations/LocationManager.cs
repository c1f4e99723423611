/*
 * Requests the player's location details and public IP from the SDK server and reports each
 * through its own pair of success and failure callbacks. Awake registers the component with
 * SdkManager as the location service and keeps it across scenes; OnDestroy unregisters it. Each
 * reply is a ServerResponse envelope whose own success flag is checked after the HTTP status:
 * location data is nested JSON that is parsed a second time, while the IP is a plain string.
 * Failures before sending are 400, a missing response is 408, and other errors carry the HTTP
 * status or the envelope's code.
 */
using System;
using Newtonsoft.Json;
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using UnityEngine;
using BestHTTP;

namespace ALLATRO.Sdk.Services.Locations
{
    /// <summary>
    /// Class đảm nhiệm chức năng lấy location và ip người chơi.
    /// </summary>
    public class LocationManager : MonoBehaviour, ILocationManager
    {
        Action<LocationData> onGetLocationSuccess;
        Action<String> onGetIpSuccess;
        Action<int, String> onGetLocationFail;
        Action<int, String> onGetIpFail;

        void Awake()
        {
            // There is no duplicate check here, so every instance that wakes registers itself.
            SdkManager.Instance.RegisterService(ServiceType.LOCATION, this);
            DontDestroyOnLoad(this);
        }

        private void OnDestroy()
        {
            SdkManager.Instance.UnregisterService(ServiceType.LOCATION, this);
        }

        /// <summary>
        /// Any callback may be null; every call site checks it before invoking.
        /// </summary>
        public void RegisterListener(
        Action<LocationData> onGetLocationSuccess, Action<String> onGetIpSuccess,
        Action<int, String> onGetLocationFail, Action<int, String> onGetIpFail)
        {
            this.onGetLocationSuccess = onGetLocationSuccess;
            this.onGetLocationFail = onGetLocationFail;
            this.onGetIpSuccess = onGetIpSuccess;
            this.onGetIpFail = onGetIpFail;
        }

        const String routeGetLocation = "location";
        const String routeGetIp = "location/ip";
        /// <summary>
        /// Sends the request and returns; the result comes later through GetLocationCallback.
        /// </summary>
        public void GetLocation()
        {
            try
            {
                HTTPRequest request;
                if (SdkManager.Instance.PrepareRequest(routeGetLocation, HTTPMethods.Get, GetLocationCallback, out request))
                {
                    request.Send();
                }
                else if (onGetLocationFail != null)
                {
                    onGetLocationFail(400, "Sdk manager is not initialized");
                }
            }
            catch (Exception ex)
            {
                // The exception text is appended to the failure message.
                if (onGetLocationFail != null)
                    onGetLocationFail(400, "Bad request: " + ex);
            }
        }

        public void GetIp()
        {
            try
            {
                HTTPRequest request;
                if (SdkManager.Instance.PrepareRequest(routeGetIp, HTTPMethods.Get, GetIpCallback, out request))
                {
                    request.Send();
                }
                else if (onGetIpFail != null)
                {
                    onGetIpFail(400, "Sdk manager is not initialized");
                }
            }
            catch (Exception ex)
            {
                if (onGetIpFail != null)
                    onGetIpFail(400, "Bad request: " + ex);
            }
        }

        private void GetLocationCallback(HTTPRequest req, HTTPResponse resp)
        {
            if (resp == null)
            {
                if (onGetLocationFail != null)
                    onGetLocationFail(408, "Request Time-out: Network connection problems");
            }
            else if (resp.IsSuccess)
            {
                if (String.IsNullOrEmpty(resp.DataAsText) && onGetLocationFail != null)
                    onGetLocationFail(408, "Request Time-out: Network connection problems");
                try
                {
                    // The data is first read as a loose object, so its shape is fixed only once
                    // success is confirmed.
                    ServerResponse<object> data = JsonConvert.DeserializeObject<ServerResponse<object>>(resp.DataAsText);
                    if (data.IsSuccess())
                    {
                        // With Json.NET a nested object arrives as a JObject, and its ToString
                        // gives JSON text, which is parsed again into LocationData.
                        LocationData locationData = JsonConvert.DeserializeObject<LocationData>(data.data.ToString());
                        if (onGetLocationSuccess != null)
                            onGetLocationSuccess(locationData);
                    }
                    else
                    {
                        // A failure inside the envelope reports the envelope's code, not the HTTP
                        // status.
                        if (onGetLocationFail != null)
                            onGetLocationFail(data.code, "Error get location: " + data.data.ToString());
                    }
                }
                catch (Exception ex)
                {
                    // A parse failure reports the HTTP status together with the exception text.
                    if (onGetLocationFail != null)
                        onGetLocationFail(resp.StatusCode, "Request is successful, but Json deserialize object fail: " + ex);
                }
            }
            else if (onGetLocationFail != null)
            {
                onGetLocationFail(resp.StatusCode, resp.Message);
            }
        }

        private void GetIpCallback(HTTPRequest req, HTTPResponse resp)
        {
            if (resp == null)
            {
                if (onGetIpFail != null)
                    onGetIpFail(408, "Request Time-out: Network connection problems");
            }
            else if (resp.IsSuccess)
            {
                if (String.IsNullOrEmpty(resp.DataAsText) && onGetIpFail != null)
                    onGetIpFail(408, "Request Time-out: Network connection problems");
                try
                {
                    // As with location, the envelope's success flag is checked here.
                    ServerResponse<String> data = JsonConvert.DeserializeObject<ServerResponse<String>>(resp.DataAsText);

                    // Here data.data is already the IP string, so no second parse is needed.
                    if (data.IsSuccess())
                    {
                        if (onGetIpSuccess != null)
                            onGetIpSuccess(data.data);
                    }
                    else if (onGetIpFail != null)
                    {
                        // As with location, the envelope's code is reported rather than the HTTP
                        // status.
                        onGetIpFail(data.code, "Error get ip: " + data.data);
                    }
                }
                catch (Exception ex)
                {
                    if (onGetIpFail != null)
                        onGetIpFail(resp.StatusCode, "Request is successful, but Json deserialize object fail: " + ex);
                }
            }
            else if (onGetIpFail != null)
            {
                onGetIpFail(resp.StatusCode, resp.Message);
            }
        }
    }
}
