using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Networking;
using Newtonsoft.Json;

namespace ALLATRO.Sdk.AssetBundlesHelper
{
	/// <summary>
	/// Hosts the downloader's coroutines. Init must run before any other member, because the
	/// downloader is created there.
	/// </summary>
	public class AssetBundleHelper : MonoBehaviour
	{
		public string unityEditorManifestUrl;
		public string androidManifestUrl;
		public string iOSManifestUrl;
		public string webGlManifestUrl;
		public string windowsManifestUrl;
		public string maxOSXManifestUrl;
		public string linuxManifestUrl;

		private AssetBundleDownloader downloader;

		public void Init() 
		{
			downloader = new AssetBundleDownloader(this);
		}

		/// <summary>
		/// Unload(false) keeps objects already loaded from the bundles alive.
		/// </summary>
		public void OnApplicationQuit() 
		{
			downloader.UnloadAssetBundles();
		}

		public void DownloadManifest(Action<BundleManifest> onSuccess, Action<string> onError)
		{
			// The build's platform picks the URL; a platform not listed uses androidManifestUrl.
			string manifestUrl = androidManifestUrl;
#if UNITY_EDITOR
			manifestUrl = unityEditorManifestUrl;
#elif UNITY_IOS
			manifestUrl = iOSManifestUrl;
#elif UNITY_WEBGL
			manifestUrl = webGlManifestUrl;
#elif UNITY_STANDALONE_WIN
			manifestUrl = windowsManifestUrl;
#elif UNITY_STANDALONE_OSX
			manifestUrl = maxOSXManifestUrl;
#elif UNITY_STANDALONE_LINUX
			manifestUrl = linuxManifestUrl;
#endif
			downloader.StartDownloadManifest(manifestUrl, onSuccess, onError);		
		}

		public void DownloadAssetBundles(Action<List<AssetBundle>> onSuccess, Action<string> onError) 
		{
			downloader.StartDownloadAssetBundles(onSuccess, onError);
		}

		public AssetBundleInfo GetDownloadingAssetBundle() 
		{
			return downloader.GetDownloadingAssetBundle();
		}

		public float GetDownloadProgress()
		{
			return downloader.GetDownloadProgress();
		}
		public void UnloadAssetBundles() 
		{
			downloader.UnloadAssetBundles();
		}

		public DownloadState GetDownloadState()
		{
			return downloader.GetDownloadState();
		}

		public ulong GetDownloadedAssetBundleBytes()
		{
			return downloader.GetDownloadedAssetBundleBytes();
		}
	}
}
