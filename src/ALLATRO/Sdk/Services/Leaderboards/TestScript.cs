/*
 * Manual test component. On Awake it registers logging callbacks with the leaderboard service;
 * then key 1 loads one fixed leaderboard, and key 2 submits a random player score to two fixed
 * leaderboards. Every result only goes to the Unity log.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ALLATRO.Sdk.Services.Interfaces;
using ALLATRO.Sdk.Services.Manager;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Leaderboards
{
    public class TestScript : MonoBehaviour
    {
        private Action onSaveSuccess;
        private Action<int, String> onSaveFail;

        private Action<List<LeaderboardData>> onLoadSuccess;
        private Action<int, String> onLoadFail;

        private void Awake()
        {
            onSaveSuccess += OnSaveSuccess;
            onSaveFail += OnSaveFail;
            // The list overload of OnSaveSuccess is picked by the delegate type, so loaded
            // rankings are logged under the OnSaveSuccess label.
            onLoadSuccess += OnSaveSuccess;
            onLoadFail += OnLoadFail;

            // This lookup runs in Awake, so SdkManager and its leaderboard service must already
            // exist when this object wakes.
            SdkManager.Instance.LeaderboardManager.RegisterListener(onSaveSuccess, onSaveFail, onLoadSuccess, onLoadFail);
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                Debug.Log("LoadLeaderboard");
                SdkManager.Instance.LeaderboardManager.LoadLeaderboard("58d23de6b60c295f4ab39ac7");
            }

            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                Debug.Log("SavePlayerLeaderboardData");
                LeaderboardData data = new LeaderboardData();

                List<string> listLeaderboardId = new List<string>();
                listLeaderboardId.Add("58d23de6b60c295f4ab39ac7");
                listLeaderboardId.Add("58f96d05b60c29ae42cf077b");

                System.Random rd = new System.Random();
                int count = 1;

                // extra leaderboard data
                Dictionary<string, object> extraData = new Dictionary<string, object>();
                // The extra fields, including the id list itself, are serialized into the entry's
                // JSON body.
                extraData.Add("CountryCode", 1);
                extraData.Add("is_vip", true);
                extraData.Add("list_id", listLeaderboardId);

                // count starts at 1 and the loop stops once it reaches 2, so each key press sends
                // exactly one save.
                while (count < 2)
                {
                    count++;
                    // System.Random.Next excludes its upper bound, so the id falls in 1 to
                    // 99,999,999 and the score in 1 to 999,999; the username is built from the id.
                    long userId = rd.Next(1, 100000000);
                    SdkManager.Instance.LeaderboardManager.SavePlayerLeaderboardData(listLeaderboardId, userId, "username_" + userId, rd.Next(1, 1000000), "VN", extraData);
                }
            }
        }

        public void OnSaveSuccess()
        {
            Debug.Log("OnSaveSuccess");
        }

        public void OnSaveFail(int code, string msg)
        {
            Debug.Log("OnSaveFail " + code + " " + msg);
        }

        public void OnSaveSuccess(List<LeaderboardData> listData)
        {
            Debug.Log("OnSaveSuccess");
            for(int i = 0; i < listData.Count; i++)
            {
                Debug.Log(i + " " + listData[i].Username + " " + listData[i].UserId + " " + listData[i].Value);
            }
        }

        public void OnLoadFail(int code, string msg)
        {
            Debug.Log("OnLoadFail " + code + " " + msg);
        }
    }
}
