/*
 * Keeps two static maps keyed by bundle name: manifest entries registered during a download, and
 * bundles loaded on demand. LoadAssetBundle returns a cached bundle first. Otherwise it requests
 * the bundle with the registered version and CRC and blocks until the request is done. Load then
 * reads one asset from that bundle. The clear methods unload cached bundles with Unload(false), so
 * objects already taken from them stay alive.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace ALLATRO.Sdk.AssetBundlesHelper
{
    public class ResourcesLoader 
    {
        private static Dictionary<string, AssetBundleInfo> bundleDetails = new Dictionary<string, AssetBundleInfo>();
        // finish downloading asset bundles
        private static Dictionary<string, AssetBundle> assetBundles = new Dictionary<string, AssetBundle>();
        
        public static void ClearBundleDetails()
		{
			bundleDetails.Clear();
		}

		public static void AddBundleDetails(string name, AssetBundleInfo bundleInfo)
		{
			// Dictionary.Add throws on a duplicate name, so the details must be cleared before the
			// same bundles are registered again.
			bundleDetails.Add(name, bundleInfo);
		} 

		public static AssetBundle LoadAssetBundle(string assetBundleName)
		{
			AssetBundle assetBundle;
			if (assetBundles.TryGetValue(assetBundleName, out assetBundle))
			{
				return assetBundle;
			}
			else 
			{
				AssetBundleInfo bundleInfo;
				if (bundleDetails.TryGetValue(assetBundleName, out bundleInfo))
				{
					try
					{
						using (UnityWebRequest www = UnityWebRequest.GetAssetBundle(assetBundleName, bundleInfo.version, bundleInfo.crcHash))
						{
							www.Send();

							// wait until done
							while(!www.isDone) { }

							if (!www.isError)
							{
								assetBundle = ((DownloadHandlerAssetBundle) www.downloadHandler).assetBundle;
								// Cached under the same key the lookup above uses,
								// assetBundleName.
								assetBundles.Add(assetBundleName, assetBundle);	
								return assetBundle;
							}
							else
							{
								return null;
							}
						}
					}
					catch (Exception)
					{
						// Any exception from the request, including a failed cast of the handler,
						// returns null instead of propagating.
						return null;
					}
				}
				else
				{
					return null;
				}
			}
		}

        public static T Load<T>(string assetBundleName, string assetName) where T : UnityEngine.Object
        {
            AssetBundle assetBundle = LoadAssetBundle(assetBundleName);
            if (assetBundle != null)
            {
                return assetBundle.LoadAsset<T>(assetName);
            }
            else
            {
                return null;
            } 
        }

		public static void ClearMemoryCachedAssetBundle()
		{
			foreach(KeyValuePair<string, AssetBundle> entry in assetBundles)
			{
				entry.Value.Unload(false);
			}
			assetBundles.Clear();
			GC.Collect();
		}   

		public static void ClearMemoryCachedAssetBundle(string assetBundleName)
		{
			AssetBundle cachedAssetBundle;
			if (assetBundles.TryGetValue(assetBundleName, out cachedAssetBundle))
			{
				cachedAssetBundle.Unload(false);
				assetBundles.Remove(assetBundleName);
			}
			// Collection runs even when nothing was cached under that name.
			GC.Collect();
		}         
    }
}
