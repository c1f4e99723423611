/*
 * Keeps the tracking account's name and id in memory and mirrors them in PlayerPrefs, loading any
 * cached pair on construction and writing a new pair through SaveAccount.
 */
using UnityEngine;

namespace ALLATRO.Sdk.Services.Tracking
{
    public class AccountInfo
    {

        public string accountName
        {
            get;
            private set;
        }

        public long accountId
        {
            get;
            private set;
        }


        public AccountInfo()
        {
            try
            {
                // With nothing cached, the name falls back to the device name and the id to 1; if
                // the stored id text does not parse as a long, the catch leaves accountId at 0
                // while the name already loaded stays.
                accountName = PlayerPrefs.GetString(Constants.CACHE_ACCOUNT_NAME_KEY, SystemInfo.deviceName);
                accountId = long.Parse(PlayerPrefs.GetString(Constants.CACHE_ACCOUNT_ID_KEY, "1"));
            }
            catch (System.Exception e)
            {
            }

        }

        public void SaveAccount(string accountName, long accountId)
        {
            this.accountName = accountName;
            this.accountId = accountId;
            PlayerPrefs.SetString(Constants.CACHE_ACCOUNT_NAME_KEY, accountName);
            PlayerPrefs.SetString(Constants.CACHE_ACCOUNT_ID_KEY, accountId.ToString());
            PlayerPrefs.Save();
        }
    }
}
