/*
 * Manual test component that registers location callbacks on Start and exposes GetLocation and
 * GetIp to be called from the scene; results go to the Unity log.
 */
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Locations
{
    public class TestScript : MonoBehaviour
    {
        void Start()
        {
            // Start runs after Awake has run for active objects in the scene, so a location
            // service placed in that scene has registered itself by then.
            SdkManager.Instance.LocationManager.RegisterListener(OnGetLocationSuccess, null, OnGetLocationFail, null);
        }

        public void GetLocation()
        {
            SdkManager.Instance.LocationManager.GetLocation();
        }

        public void GetIp()
        {
            SdkManager.Instance.LocationManager.GetIp();
        }

        private void OnGetLocationSuccess(LocationData data)
        {
            Debug.Log("OnGetLocationSuccess " + data.CountryName);
        }

        private void OnGetIpSuccess(string ip)
        {
            Debug.Log("OnGetIpSuccess " + ip);
        }

        private void OnGetLocationFail(int code, string msg)
        {
            Debug.Log("OnGetLocationFail " + code + " " + msg);
        }

        private void OnGetIpFail(int code, string msg)
        {
            Debug.Log("OnGetIpFail " + code + " " + msg);
        }
    }
}
