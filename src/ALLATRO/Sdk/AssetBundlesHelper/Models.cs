/*
 * Shapes of the bundle manifest read from JSON: a game name and an ordered list of bundle entries.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

namespace ALLATRO.Sdk.AssetBundlesHelper {
	public class AssetBundleInfo {
		public string name;
		public uint version;
		public uint crcHash;

		public override string ToString()
		{
			return string.Format("Url: {0}, version: {1}, crcHash: {2}", name, version, crcHash);
		}
	}

	public class BundleManifest {

        public string gameName;
        /// <summary>
        /// Bundles are downloaded in list order.
        /// </summary>
        public List<AssetBundleInfo> bundles;

		/// <summary>
		/// These defaults mean a manifest JSON without these keys still yields an empty name and an
		/// empty list.
		/// </summary>
		public BundleManifest() 
		{
			gameName = string.Empty;
			bundles = new List<AssetBundleInfo>();
		}

	}
}
