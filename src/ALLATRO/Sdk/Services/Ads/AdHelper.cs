// Helpers of the SDK's own ads: device, screen, install and reward-record queries.
using System;
using System.Globalization;
using System.Linq;
using ALLATRO.Sdk.Services.Interfaces;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Ads
{
    public static class AdHelper
    {
        const string RECEIVED_REWARD = "ALLATRO.Sdk.Services.Ads.ReceivedReward";

        /// <summary>
        /// The ad-log routes of the SDK server are not known, so show, click and close are only
        /// written to the log.
        /// </summary>
        public static void SendLogShowAd(string getId, string groupId)
        {
            Debug.Log("Ad shown: getId=" + getId + " groupId=" + groupId);
        }

        public static void SendLogClickAd(string getId, int rewardFlag)
        {
            Debug.Log("Ad clicked: getId=" + getId + " reward=" + rewardFlag);
        }

        public static void SendLogCloseAd(string groupId)
        {
            Debug.Log("Ad closed: groupId=" + groupId);
        }

        /// <summary>
        /// Off a phone no other game is installed.
        /// </summary>
        public static bool CheckInstall(string bundleId)
        {
            return false;
        }

        public static void OpenGame(string bundleId, string storeUrl)
        {
            Application.OpenURL(storeUrl);
        }

        public static int GetOS()
        {
#if UNITY_IOS
            return (int)DeviceOs.IOS;
#else
            return (int)DeviceOs.ANDROID;
#endif
        }

        /// <summary>
        /// 1 is portrait, 2 landscape.
        /// </summary>
        public static int GetOrientation()
        {
            return Screen.height >= Screen.width ? 1 : 2;
        }

        /// <summary>
        /// 2 for a screen nearer 4:3 than 16:9, else 1.
        /// </summary>
        public static int GetScreenRatio()
        {
            float ratio = (float)Math.Max(Screen.width, Screen.height) / Math.Max(1, Math.Min(Screen.width, Screen.height));
            return ratio < 1.55f ? 2 : 1;
        }

        public static bool IsReceivedReward(string bundleId)
        {
            return PlayerPrefs.GetString(RECEIVED_REWARD, string.Empty).Split('\n').Contains(bundleId);
        }

        public static void AddNewBundleReceivedReward(string bundleId)
        {
            if (!IsReceivedReward(bundleId))
            {
                string list = PlayerPrefs.GetString(RECEIVED_REWARD, string.Empty);
                PlayerPrefs.SetString(RECEIVED_REWARD, string.IsNullOrEmpty(list) ? bundleId : list + "\n" + bundleId);
            }
        }

        public static string CreateMoneyText(int money)
        {
            return "+" + money.ToString("#,0", CultureInfo.InvariantCulture);
        }
    }
}
