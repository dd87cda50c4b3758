using UnityEngine;

namespace Builder.AssetBundles
{
	/// <summary>
	/// Names of the built asset-bundle folders.
	/// </summary>
	public static class Utility
	{
		/// <summary>
		/// The folder (and manifest bundle) name of the bundles built for the running platform.
		/// </summary>
		public static string GetCurrentPlatformName()
		{
			switch (Application.platform)
			{
				case RuntimePlatform.WindowsPlayer:
				case RuntimePlatform.WindowsEditor:
					return "Windows";
				case RuntimePlatform.OSXPlayer:
				case RuntimePlatform.OSXEditor:
					return "OSX";
				case RuntimePlatform.XboxOne:
					return "XboxOne";
				case RuntimePlatform.PS4:
					return "PS4";
				default:
					return "Linux";
			}
		}
	}
}
