using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	/// <summary>
	/// The build's first scene: PreloadLoader, which loads "preload", and the VersionWriter that
	/// stores the game's version beside the executable at startup.
	/// </summary>
	public static class BootScene
	{
		public const string Name = "boot";

		public static void Build(Scene scene)
		{
			new GameObject("PreloadLoader").AddComponent<PreloadLoader>();
			new GameObject("VersionWriter").AddComponent<VersionWriter>();
		}
	}
}
