using UnityEngine;

namespace Builder.AssetBundles
{
	/// <summary>
	/// Holds a loaded assetBundle together with its reference count.
	/// </summary>
	public class LoadedAssetBundle
	{
		private readonly AssetBundle assetBundle;

		public LoadedAssetBundle(AssetBundle assetBundle)
		{
			this.assetBundle = assetBundle;

			// A new wrapper starts with one reference for the load that created it.
			ReferenceCount = 1;
		}

		public AssetBundle Bundle
		{
			get { return assetBundle; }
		}

		public int ReferenceCount { get; set; }
	}
}
