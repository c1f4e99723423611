/*
 * Drives the asset bundle helper from the UI. Awake initialises the helper, and the public methods
 * start the manifest download, start the bundle download, or load one bundle or one sprite by the
 * names set in the Inspector. While bundles download, Update shows the current bundle, the percent
 * done and the bytes received each frame. Every message goes both to the Unity console and to the
 * progress text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace ALLATRO.Sdk.AssetBundlesHelper
{
	public class AssetBundlerHelperTest : MonoBehaviour
	{
		public AssetBundleHelper helper;
		public Text progress;

		public string assetBundleName;
		public string assetName;
		public Image testImage;

		void Awake()
		{
			helper.Init();
		}

		// Update is called once per frame
		void Update ()
		{
			// Only the DOWNLOADING state is reported, so after completion or an error the last
			// message shown is the callback's own.
			DownloadState state = helper.GetDownloadState();
			if (state != DownloadState.DOWNLOADING)
			{
				return;
			}

			AssetBundleInfo info = helper.GetDownloadingAssetBundle();
			if (info != null)
			{
				Log(string.Format("Downloading Asset bundle from: {0}", info.name));
				// Progress is a fraction from 0 to 1, so 0.4 shows as 40.00%.
				Log(string.Format("Downloading {0:0.00}%", helper.GetDownloadProgress() * 100));
				Log(string.Format("Downloaded {0} bytes", helper.GetDownloadedAssetBundleBytes()));
			}
		}

		public void StartDownloadManifest() 
		{
			// On Android, and on a platform with no URL of its own, DownloadManifest requests this URL.
			Log("Start downloading manifest from " + helper.androidManifestUrl);
			helper.DownloadManifest(OnDownloadManifestSuccess, OnDownloadManifestError);	
		}
		
		public void StartDownloadBundles()
		{
			Log("Start downloading asset bundles");
			helper.DownloadAssetBundles(OnDownloadAssetBundlesSuccess, OnDownloadAssetBundlesError);
		}

		public void LoadAssetBundle() 
		{
			Log("Start loading asset bundle: " + assetBundleName);
			// Succeeds only after a download has registered this bundle's details with
			// ResourcesLoader, or once the bundle is already cached there.
			AssetBundle assetBundle = ResourcesLoader.LoadAssetBundle(assetBundleName);
			if (assetBundle != null) 
			{
				Log("Succesful loaded asset bundle: " + assetBundleName);
			}
			else 
			{
				Log("Fail to loaded asset bundle: " + assetBundleName);
			}
		}

		public void LoadAsset() 
		{
			Log(string.Format("Start loading asset: bundle={0}, asset={1}", assetBundleName, assetName));
			// The sprite is null when the bundle cannot be loaded or holds no sprite of that name.
			testImage.sprite = ResourcesLoader.Load<Sprite>(assetBundleName, assetName);
		}


		private void Log(string msg) 
		{
			Debug.Log(msg);
			progress.text = msg;
		}

		private void OnDownloadManifestSuccess(BundleManifest manifest) 
		{
			Log("DownloadManifestSuccess: " + JsonConvert.SerializeObject(manifest));
		}

		private void OnDownloadManifestError(string error) 
		{
			Log("DownloadManifestError: " + error);
		}

		private void OnDownloadAssetBundlesSuccess(List<AssetBundle> assetBundles) 
		{
			Log(string.Format("DownloadAssetBundlesSuccess: {0} bundles downloaded", assetBundles.Count));
			for(int i = 0; i < assetBundles.Count; i++) 
			{
				// Builds one line per bundle in the form name (asset1, asset2).
				StringBuilder sb = new StringBuilder(assetBundles[i].name + " (");
				string[] assetNames = assetBundles[i].GetAllAssetNames();
				for(int j = 0; j < assetNames.Length; j++) 
				{
					sb.Append(assetNames[j]);
					if (j != assetNames.Length - 1)
					{
						sb.Append(", ");
					}
					else 
					{
						sb.Append(")"); 	
					}
				}
				Log(sb.ToString());
			}
			// unload
			helper.UnloadAssetBundles();
		}

		private void OnDownloadAssetBundlesError(string error) 
		{
			Log("DownloadAssetBundlesError: " + error);
		}
	}
}
