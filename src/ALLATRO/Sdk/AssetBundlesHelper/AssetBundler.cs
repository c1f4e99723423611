/*
 * Downloads a JSON bundle manifest and then fetches its bundles one at a time, using coroutines
 * run on the AssetBundleHelper passed in. StartDownloadManifest must finish before
 * StartDownloadAssetBundles, which refuses to run without a manifest. Each step stores the loaded
 * bundle, registers its manifest entry with ResourcesLoader, adds its byte count and starts the
 * next step until the list is exhausted. Callers poll the index, state and byte counters while the
 * chain runs. Every callback is wrapped so an exception thrown by caller code is swallowed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

namespace ALLATRO.Sdk.AssetBundlesHelper
{
	public class Constants
	{
		public const string PREFIX_RESOURCES_FOLDER = "AssetBundlesSimulation/";
	}

	public class AssetBundleDownloader 
	{
	    private BundleManifest manifest;
		private AssetBundleHelper controller;
		private List<AssetBundle> assetBundles;
		/// <summary>
		/// -1 means no bundle is in progress. During a download it is the position in
		/// manifest.bundles of the bundle being fetched, and it equals the bundle count once all
		/// are done.
		/// </summary>
		private int bundleIndex = -1;
		private DownloadState downloadState;
		private ulong downloadedAssetBundleBytes;

		public AssetBundleDownloader(AssetBundleHelper helper)
		{
			controller = helper;
			assetBundles = new List<AssetBundle>();
			manifest = null;
			Reset();
		}

		/// <summary>
		/// Clears the counters and unloads held bundles but keeps the manifest, so
		/// StartDownloadAssetBundles can run again on the same manifest.
		/// </summary>
		private void Reset() 
		{
			bundleIndex = -1;
			downloadState = DownloadState.NOT_START;
			downloadedAssetBundleBytes = 0;
			UnloadAssetBundles();
		}

		public void UnloadAssetBundles() 
		{
			foreach(AssetBundle ab in assetBundles)
			{
				ab.Unload(false);
			}
			assetBundles.Clear();
			GC.Collect();
		}

		public void StartDownloadManifest(string url, Action<BundleManifest> onSuccess, Action<string> onError)
		{
			// Cleared before the request, so StartDownloadAssetBundles refuses to start while a
			// manifest download is running or after one has failed.
			manifest = null;
			Reset();
			controller.StartCoroutine(DownloadManifest(url, onSuccess, onError));           
		}

		private IEnumerator DownloadManifest(string url, Action<BundleManifest> onSuccess, Action<string> onError) 
		{
			using (UnityWebRequest www = new UnityWebRequest(url))
			{
				www.downloadHandler = new DownloadHandlerBuffer();
				yield return www.Send();

				if (!www.isError)
				{
					try 
					{
						// A body that does not deserialize as a BundleManifest throws here and
						// goes to onError, leaving manifest null.
						manifest = JsonConvert.DeserializeObject<BundleManifest>(www.downloadHandler.text);
						OnDownloadManifestSuccess(onSuccess, manifest);
					}
					catch (Exception e)
					{
						OnDownloadManifestError(onError, e.ToString());
					}
				}
				else
				{
					OnDownloadManifestError(onError, www.error);
				}
			}
		}  

		public void StartDownloadAssetBundles(Action<List<AssetBundle>> onSuccess, Action<string> onError) 
		{
			// Reset runs before the manifest check, so even a refused call unloads bundles from an
			// earlier run.
			Reset();
			if (manifest == null || controller == null) 
			{
				OnDownloadAssetBundleError(onError, "You need to download manifest first!");
				return;
			}
			bundleIndex = 0;
			downloadState = DownloadState.DOWNLOADING;
			// Cleared because ResourcesLoader.AddBundleDetails rejects duplicate names, which
			// would otherwise stop a repeat download of the same bundles from registering.
			ResourcesLoader.ClearBundleDetails();
			controller.StartCoroutine(DownloadAssetBundles(onSuccess, onError));
		}

		private IEnumerator DownloadAssetBundles(Action<List<AssetBundle>> onSuccess, Action<string> onError) 
		{
			// The manifest entry's name is used as the request URL, together with its version and
			// CRC.
			using (UnityWebRequest www = UnityWebRequest.GetAssetBundle(manifest.bundles[bundleIndex].name, 
																		manifest.bundles[bundleIndex].version,
																		manifest.bundles[bundleIndex].crcHash)) 
			{
				yield return www.Send();

				if (!www.isError)
				{
					try
					{
						AssetBundle bundle = ((DownloadHandlerAssetBundle) www.downloadHandler).assetBundle;	
						assetBundles.Add(bundle);
						ResourcesLoader.AddBundleDetails(bundle.name, manifest.bundles[bundleIndex]);
						downloadedAssetBundleBytes += www.downloadedBytes;
					}
					catch (Exception e) 
					{
						// A failure reading or registering one bundle is reported, but the chain
						// does not stop: the index still advances below and later bundles are
						// fetched.
						OnDownloadAssetBundleError(onError, e.ToString());
					}

					bundleIndex++;
					if (bundleIndex >= manifest.bundles.Count) 
					{
						downloadState = DownloadState.COMPLETED;
						OnDownloadAssetBundlesSuccess(onSuccess, assetBundles);
					}
					else 
					{
						// Each bundle starts a fresh coroutine, so the next request begins only
						// after this one has finished.
						controller.StartCoroutine(DownloadAssetBundles(onSuccess, onError));						
					}
				} 
				else 
				{
					// A network error ends the chain: bundleIndex stays on the failed bundle and
					// the state stays DOWNLOADING.
					OnDownloadAssetBundleError(onError, www.error);
				}
			}
		} 

		public AssetBundleInfo GetDownloadingAssetBundle()
		{
			return (manifest != null && bundleIndex > -1 && bundleIndex < manifest.bundles.Count) ? manifest.bundles[bundleIndex] : null;
		}

		public float GetDownloadProgress()
		{
			// Gives the fraction of bundles finished. For example, 2 of 5 done gives 0.4, and a
			// completed download gives 1.0. Before any download starts it returns 0.
			return (bundleIndex > -1 && bundleIndex <= manifest.bundles.Count) ? bundleIndex / (float)manifest.bundles.Count : 0;
		}

		public DownloadState GetDownloadState()
		{
			return downloadState;
		}

		public ulong GetDownloadedAssetBundleBytes()
		{
			return downloadedAssetBundleBytes;
		}

		private void OnDownloadManifestSuccess(Action<BundleManifest> onSuccess, BundleManifest manifest) 
		{
			if (onSuccess != null) 
			{
				try 
				{
					onSuccess(manifest);
				}
				catch (Exception) { }
			}
		}

		private void OnDownloadManifestError(Action<string> onError, string error) 
		{
			if (onError != null) 
			{
				try 
				{
					onError(error);
				}
				catch (Exception) { }
			}
		}

		private void OnDownloadAssetBundlesSuccess(Action<List<AssetBundle>> onSuccess, List<AssetBundle> assetBundles) 
		{
			if (onSuccess != null) 
			{
				try 
				{
					onSuccess(assetBundles);
				}
				catch (Exception) { }
			}
		}

		private void OnDownloadAssetBundleError(Action<string> onError, string error) 
		{
			if (onError != null) 
			{
				try 
				{
					onError(error);
				}
				catch (Exception) { }
			}
		}
	}
}
