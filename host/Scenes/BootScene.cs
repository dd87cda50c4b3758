using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	/// <summary>
	/// The build's first scene: PreloadLoader, which loads "preload".
	/// </summary>
	public static class BootScene
	{
		public const string Name = "boot";

		public static void Build(Scene scene)
		{
			new GameObject("PreloadLoader").AddComponent<PreloadLoader>();
		}
	}
}
