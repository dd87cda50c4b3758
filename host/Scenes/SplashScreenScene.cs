using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// "splashScreen": the splash images (blank placeholders) shown one after another on a
	/// full-screen image, then the main menu.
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
		}
	}
}
