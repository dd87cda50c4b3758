using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	/// <summary>
	/// "loadingScreen": the loading screen that covers a level load, with its loading bar.
	/// </summary>
	public static class LoadingScreenScene
	{
		public const string Name = "loadingScreen";

		public static void Build(Scene scene)
		{
			GameObject canvas = new GameObject("LoadingScreen");
			canvas.AddComponent<Canvas>();
			CanvasGroup canvasGroup = canvas.AddComponent<CanvasGroup>();
			LoadingBar loadingBar = PreloadScene.BuildLoadingBar(canvas.transform);

			LoadingScreen loadingScreen = canvas.AddComponent<LoadingScreen>();
			Fields.Set(loadingScreen, "loadingBar", loadingBar);
			Fields.Set(loadingScreen, "canvasGroup", canvasGroup);
		}
	}
}
