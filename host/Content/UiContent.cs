using UnityEngine;

namespace Host
{
	/// <summary>
	/// UI assets: the loading bar's animator controller (the states it plays while loading and once
	/// done, and the triggers that start them) and blank placeholder images.
	/// </summary>
	public static class UiContent
	{
		public const string LoadingState = "Loading";
		public const string DoneState = "Done";
		public const string StartTrigger = "Start";
		public const string StopTrigger = "Stop";

		/// <summary>The loading bar's controller (made by <see cref="Register"/>).</summary>
		public static RuntimeAnimatorController LoadingBarController { get; private set; }

		public static void Register()
		{
			LoadingBarController = EngineHost.CreateAnimatorController("LoadingBar");
			EngineHost.AddAnimatorState(LoadingBarController, 0, LoadingState, 1f);
			EngineHost.AddAnimatorState(LoadingBarController, 0, DoneState, 0.5f);
			EngineHost.AddAnimatorTransition(LoadingBarController, 0, StartTrigger, LoadingState);
			EngineHost.AddAnimatorTransition(LoadingBarController, 0, StopTrigger, DoneState);
		}

		/// <summary>A blank placeholder image.</summary>
		public static Sprite BlankSprite(string name)
		{
			Texture2D texture = new Texture2D(4, 4);
			texture.name = name;
			Sprite sprite = Sprite.Create(texture, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
			sprite.name = name;
			return sprite;
		}
	}
}
