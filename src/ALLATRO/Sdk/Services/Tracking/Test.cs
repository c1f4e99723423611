/*
 * A MonoBehaviour whose public fields are set in the Unity Inspector. Each of its methods makes
 * one TrackingManager call, using those fields or fixed sample values.
 */
using UnityEngine;
using ALLATRO.Sdk.Services.Manager;
using ALLATRO.Sdk.Services.Interfaces;

namespace ALLATRO.Sdk.Services.Tracking {
    public class Test : MonoBehaviour
    {

        public string accountName;
        public long accountId;
        public AuthenticationProvider provider;



        public void Init()
        {
            SdkManager.Instance.TrackingManager.SetAccount(accountName, accountId);
        }

        public void LogOpen()
        {
            SdkManager.Instance.TrackingManager.LogOpenAppEvent();
        }

        public void LogLogin()
        {
            SdkManager.Instance.TrackingManager.LogLoginEvent(provider, "Login game abc", "Login in Android");
        }

        public void LogPayment()
        {
            // The sample payment is an amount of 10 in USD, with a fixed transaction id and store
            // name.
            SdkManager.Instance.TrackingManager.LogPaymentEvent("transactionId-123", "Google Play Store", 10, "USD");
        }

        public void LogEvent()
        {
            SdkManager.Instance.TrackingManager.LogEvent(ActivityType.OTHER, "Screen", "Main menu", "Click play");
        }


        void OnInitCompleted(bool isInitSuccess)
        {
        }
        
    }

}
