using System.Text.RegularExpressions;
using InControl;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// The debug console ("__CLog"), kept for the whole run from the boot on: its canvas and panel
	/// (hidden until the console key toggles it), the output, its scroll bar, the command field, the
	/// command buttons and the commands it registers. The host has no screen: what the open console
	/// shows (the commands' answers, and the log while it is open) is printed with the game's log.
	/// </summary>
	public static class ConsolePrefab
	{
		/// <summary>The key that opens and closes the console.</summary>
		public const Key ToggleKey = Key.Backquote;

		public static CLog Build()
		{
			GameObject root = new GameObject("__CLog");
			Canvas canvas = root.AddComponent<Canvas>();
			canvas.enabled = false;

			GameObject panel = Child(root, "LogPanel");
			CanvasGroup logPanel = panel.AddComponent<CanvasGroup>();
			logPanel.alpha = 0f;
			logPanel.interactable = false;
			logPanel.blocksRaycasts = false;

			Child(panel, "Output").AddComponent<Text>().gameObject.AddComponent<CLogOutput>();
			Child(panel, "Scrollbar").AddComponent<Scrollbar>().gameObject.AddComponent<CLogScrollbar>();

			GameObject input = Child(panel, "Input");
			InputField inputField = input.AddComponent<InputField>();
			inputField.textComponent = Child(input, "Text").AddComponent<Text>();
			input.AddComponent<CLogInput>();

			GameObject commands = Child(panel, "Commands");
			CLogCommands commandList = commands.AddComponent<CLogCommands>();
			commandList.itemContainer = Child(commands, "Items");
			commandList.buttonPrefab = CommandButton();

			CLog log = root.AddComponent<CLog>();
			log.toggleKey = ToggleKey;
			log.logPanel = logPanel;
			log.canvas = canvas;
			log.defaultSelection = input;
			root.AddComponent<CLogInitializer>();
			log.OnLog += entry => Show(log, entry);
			return log;
		}

		/// <summary>Prints a line the open console shows, without its colour tags.</summary>
		private static void Show(CLog log, CLogEntry entry)
		{
			if (log.logPanel.alpha > 0f && EngineHost.LogWriter != null)
			{
				EngineHost.LogWriter.WriteLine("console: " + Regex.Replace(entry.text, "<[^>]*>", string.Empty));
			}
		}

		/// <summary>The prefab of a command's button: a button and its label.</summary>
		private static GameObject CommandButton()
		{
			GameObject button = EngineHost.CreatePrefab("CommandButton");
			button.AddComponent<RectTransform>();
			button.AddComponent<Button>();
			GameObject label = new GameObject("Label");
			label.transform.SetParent(button.transform, false);
			label.AddComponent<RectTransform>();
			label.AddComponent<Text>();
			return button;
		}

		private static GameObject Child(GameObject parent, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.SetParent(parent.transform, false);
			child.AddComponent<RectTransform>();
			return child;
		}
	}
}
