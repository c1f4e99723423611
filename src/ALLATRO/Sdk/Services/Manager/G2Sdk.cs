/*
 * In Awake, initializes SdkManager with either the sandbox or the real client key, chosen by the
 * isSandbox inspector flag.
 */
using ALLATRO.Sdk.Utils;
using UnityEngine;

namespace ALLATRO.Sdk.Services.Manager
{
    public class G2Sdk : MonoBehaviour
    {
        public string clientKeySandbox = string.Empty;
        public string clientKeyReal = string.Empty;
        /// <summary>
        /// Defaults to true, so clientKeySandbox is used unless this is cleared in the inspector.
        /// </summary>
        public bool isSandbox = true;

        void Awake()
        {
            if (isSandbox == true)
            {
                SdkManager.Init(clientKeySandbox, isSandbox);
            }
            else
            {
                SdkManager.Init(clientKeyReal, isSandbox);
            }
        }
    }
}
