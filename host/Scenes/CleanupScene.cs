using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	/// <summary>
	/// "cleanup": passed through when a session ends on the way back to the main menu: the
	/// clean-up screen with its loading bar, on a canvas it fades.
	/// </summary>
	public static class CleanupScene
	{
		public const string Name = "cleanup";

		public static void Build(Scene scene)
		{
			GameObject canvas = new GameObject("CleanupCanvas");
			canvas.AddComponent<Canvas>();
			canvas.AddComponent<CanvasGroup>().alpha = 0f;
			LoadingBar bar = PreloadScene.BuildLoadingBar(canvas.transform);
			Fields.Set(bar, "useLoadable", false);
			Fields.Set(canvas.AddComponent<CleanUpScreen>(), "loadingBar", bar);
		}
	}
}
