using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// "splashScreen": the splash images (blank placeholders) shown one after another on a
	/// full-screen image, then the main menu. Loaded once a run, after the preload registered the
	/// storage, it also holds the autosave, which keeps itself for the whole run.
	/// </summary>
	public static class SplashScreenScene
	{
		public const string Name = "splashScreen";

		/// <summary>How many splash images the scene shows.</summary>
		public const int SplashCount = 2;

		public static void Build(Scene scene)
		{
			GameObject canvas = new GameObject("SplashCanvas");
			canvas.AddComponent<Canvas>();

			GameObject splashObject = new GameObject("Splash");
			splashObject.transform.SetParent(canvas.transform, false);
			splashObject.AddComponent<Image>();
			SplashScreen splash = splashObject.AddComponent<SplashScreen>();
			splash.splashSprites = new Sprite[SplashCount];
			for (int i = 0; i < SplashCount; i++)
			{
				splash.splashSprites[i] = UiContent.BlankSprite("Splash" + (i + 1));
			}

			new GameObject("AutoSave").AddComponent<AutoSave>();
		}
	}
}
