using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	/// <summary>
	/// "gameBootstrap": loaded once before the first level of a session; it holds what the whole
	/// session keeps: the player, the camera following it, and the session's overlay with the
	/// autosave and the saving pop-up (kept across levels by AutoSave).
	/// </summary>
	public static class GameBootstrapScene
	{
		public const string Name = "gameBootstrap";

		/// <summary>The language key of the saving pop-up's text.</summary>
		public const string SavingKey = "NOTIFICATION_SAVING";

		public static void Build(Scene scene)
		{
			Player player = PlayerPrefab.BuildPlayer(new Vector3(0f, PlayerPrefab.StandingHeight, 0f));
			PlayerPrefab.BuildCamera(player.transform);
			BuildSessionOverlay();
		}

		private static void BuildSessionOverlay()
		{
			GameObject canvas = new GameObject("SessionCanvas");
			canvas.AddComponent<Canvas>();
			canvas.AddComponent<AutoSave>();

			GameObject notification = new GameObject("Notification");
			notification.transform.SetParent(canvas.transform, false);
			CanvasGroup group = notification.AddComponent<CanvasGroup>();

			GameObject text = new GameObject("Text");
			text.transform.SetParent(notification.transform, false);
			TextMeshProUGUI uiText = text.AddComponent<TextMeshProUGUI>();

			GameObject icon = new GameObject("SaveIcon");
			icon.transform.SetParent(notification.transform, false);
			CanvasGroup iconGroup = icon.AddComponent<CanvasGroup>();

			NotificationGUI gui = notification.AddComponent<NotificationGUI>();
			Fields.Set(gui, "uiText", uiText);
			Fields.Set(gui, "group", group);
			Fields.Set(gui, "saveImageGroup", iconGroup);
			Fields.Set(gui, "savingTranslationKey", SavingKey);
		}
	}
}
