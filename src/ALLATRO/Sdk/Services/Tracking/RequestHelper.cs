/*
 * Posts JSON bodies over BestHTTP to two endpoints, a tracking API and a notification-event
 * service, and each request carries the client id header set at construction.
 */
using System;
using BestHTTP;
using System.Text;

namespace ALLATRO.Sdk.Services.Tracking
{
    public class RequestHelper
    {
        public Uri apiUri { get; private set; }
        public Uri notificationUri {
            get;private set;
        }
        string clientId { get; set; }

        public RequestHelper(string clientId, bool isSandbox)
        {
            this.clientId = clientId;

            // The base address is joined to the route by plain concatenation, so it must end with
            // a slash; a result that is not an absolute URI makes the Uri constructor throw
            // UriFormatException.
            apiUri = new Uri((Constants.trackingAddress ?? Manager.SdkManager.serverAddress) + Constants.TRACKING_EVENT_ROUTE);
            // Only the notification endpoint depends on isSandbox; the tracking endpoint does not.
            if (isSandbox)
            {
                notificationUri = new Uri(Constants.NOTIFICATION_EVENT_SANDBOX_URL + Constants.NOTIFICATION_EVENT_ROUTE);
            }
            else
            {
                notificationUri = new Uri(Constants.NOTIFICATION_EVENT_PRODUCTION_URL + Constants.NOTIFICATION_EVENT_ROUTE);
            }
        }

        // Raw data must be in json
        public void MakeApiCall(string rawData)
        {
            HTTPRequest request = new HTTPRequest(apiUri, HTTPMethods.Post, OnRequestCallback);
            PrepareRequest(request, rawData);
            request.Send();
        }

        public void MakeNotificationEventCall(string rawData)
        {
            HTTPRequest requestNotification = new HTTPRequest(notificationUri, HTTPMethods.Post, OnRequestCallback);
            PrepareRequest(requestNotification, rawData);
            requestNotification.Send();
        }

        void PrepareRequest(HTTPRequest request, string rawData)
        {
            request.UseAlternateSSL = false;
            request.AddHeader(Constants.CLIENT_ID_HEADER, clientId);
            request.AddHeader(Constants.CONTENT_TYPE_HEADER, "application/json");
            request.RawData = Encoding.UTF8.GetBytes(rawData);
            // Content-Length uses the UTF-8 byte count, not the character count: "é" is one
            // character but two bytes.
            request.AddHeader(Constants.CONTENT_LENGTH_HEADER, request.RawData.Length.ToString());
        }

        void OnRequestCallback(HTTPRequest request, HTTPResponse response)
        {
            // Both request kinds share this callback, which reads nothing from the response.
            if (response != null)
            {

            }
        }
    }
}
