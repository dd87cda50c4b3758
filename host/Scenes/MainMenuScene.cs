using InControl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Host
{
	/// <summary>
	/// "mainmenu": the UI's event system (driven through InControl) and the menu's canvas. The
	/// menus and their buttons are added by the menu and new-game parts of the host.
	/// </summary>
	public static class MainMenuScene
	{
		public const string Name = "mainmenu";

		public static void Build(Scene scene)
		{
			GameObject eventSystem = new GameObject("EventSystem");
			eventSystem.AddComponent<EventSystem>();
			eventSystem.AddComponent<InControlInputModule>();

			GameObject canvas = new GameObject("MainMenuCanvas");
			canvas.AddComponent<Canvas>();
		}
	}
}
