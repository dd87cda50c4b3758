using InControl;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// The main menu's way into the game: the event system's submit and move bindings (Return and
	/// the arrow keys), the main panel with New Game (selected first) above Continue, the loading
	/// icon and the modal box they use, and the reset of the world's areas a new or continued game
	/// starts from.
	/// </summary>
	public static class MainMenuGameButtons
	{
		public static void Build(GameObject eventSystem, GameObject canvas)
		{
			EventSystemActionSetter setter = eventSystem.AddComponent<EventSystemActionSetter>();
			Fields.Set(setter, "submitKey", Key.Return);

			GameObject panel = Child(canvas, "MainPanel");
			MainMenuScreen screen = panel.AddComponent<MainMenuScreen>();

			LoadingIcon loadingIcon = Child(canvas, "LoadingIcon").AddComponent<LoadingIcon>();
			ModalBox modalBox = BuildModalBox(canvas);

			StandardButton newGame = Button(panel, "NewGame");
			NewGameButton newGameButton = newGame.gameObject.AddComponent<NewGameButton>();
			Fields.Set(newGameButton, "modalBox", modalBox);
			Fields.Set(newGameButton, "mainMenuScreen", screen);
			Fields.Set(newGameButton, "loadingIcon", loadingIcon);

			StandardButton continueGame = Button(panel, "Continue");
			ContinueButton continueButton = continueGame.gameObject.AddComponent<ContinueButton>();
			Fields.Set(continueButton, "mainCanvasGroup", panel.GetComponent<CanvasGroup>());
			Fields.Set(continueButton, "loadingIcon", loadingIcon);
			Fields.Set(continueButton, "modalBox", modalBox);

			newGame.navigation = new Navigation { mode = Navigation.Mode.Explicit, selectOnDown = continueGame };
			continueGame.navigation = new Navigation { mode = Navigation.Mode.Explicit, selectOnUp = newGame };
			eventSystem.GetComponent<EventSystem>().firstSelectedGameObject = newGame.gameObject;

			Fields.Set(canvas.AddComponent<ResetWorldData>(), "areas", AreaContent.Areas);
		}

		/// <summary>The modal box: its header, and a Yes and a No button with their labels.</summary>
		private static ModalBox BuildModalBox(GameObject canvas)
		{
			GameObject box = Child(canvas, "ModalBox");
			ModalBox modalBox = box.AddComponent<ModalBox>();
			Fields.Set(modalBox, "group", box.GetComponent<CanvasGroup>());
			Fields.Set(modalBox, "header", Child(box, "Header").AddComponent<TextMeshProUGUI>());
			StandardButton yes = Button(box, "Yes");
			Fields.Set(modalBox, "successfulButton", yes);
			Fields.Set(modalBox, "successfulButtonText", Child(yes.gameObject, "Label").AddComponent<TextMeshProUGUI>());
			StandardButton no = Button(box, "No");
			Fields.Set(modalBox, "unsuccessfulButton", no);
			Fields.Set(modalBox, "unsuccessfulButtonText", Child(no.gameObject, "Label").AddComponent<TextMeshProUGUI>());
			return modalBox;
		}

		private static StandardButton Button(GameObject parent, string name)
		{
			return Child(parent, name).AddComponent<StandardButton>();
		}

		/// <summary>A UI object under <paramref name="parent"/>, with its rect and a canvas group.</summary>
		private static GameObject Child(GameObject parent, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.SetParent(parent.transform, false);
			child.AddComponent<RectTransform>();
			child.AddComponent<CanvasGroup>();
			return child;
		}
	}
}
