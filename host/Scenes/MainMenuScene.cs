using System.Collections.Generic;
using InControl;
using Interface;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// "mainmenu": the UI's event system (driven through InControl) and the menu's canvas with its
	/// screen stack. At the stack's bottom the main menu screen holds the "press any button" panel
	/// (shown after the splash screen) and the main panel (Continue, New Game, Options, Exit); the
	/// options screen leads to the gameplay (language, compass, invert), graphics (resolution,
	/// fullscreen, vsync, shadow distance), audio (volumes) and controls (bindings) screens. Cancel
	/// goes back a screen, and each options screen's Back button saves what changed, as does cancel
	/// on its slider or toggle. The canvas also holds the modal box, the loading icon, and the resets
	/// of the world's areas and of the quests a new or continued game starts from.
	/// </summary>
	public static class MainMenuScene
	{
		public const string Name = "mainmenu";

		public static void Build(Scene scene)
		{
			InControlInputModule module = MenuParts.EventSystem();

			GameObject canvas = MenuParts.Rect("MainMenuCanvas", null, 0f, 0f, 1920f, 1080f);
			canvas.AddComponent<Canvas>();
			// The world's areas and the quests as a new or continued game starts from them.
			Fields.Set(canvas.AddComponent<ResetWorldData>(), "areas", AreaContent.Areas);
			canvas.AddComponent<ResetQuestManager>();
			ScreenStack stack = canvas.AddComponent<ScreenStack>();
			Fields.Set(stack, "inputModule", module);

			ModalBox modal = MenuParts.ModalBox(canvas.transform);
			LoadingIcon loadingIcon = MenuParts.LoadingIcon(canvas.transform);

			MainMenuScreen menu = MenuParts.Screen<MainMenuScreen>("MainMenu", canvas.transform, false);
			Fields.Set(menu, "retainSelectionInformation", true);
			Fields.Set(stack, "showOnStart", menu);

			MenuScreen startPanel = MenuParts.Screen<MenuScreen>("StartPanel", menu.transform, true);
			MenuParts.Label("PressAnyButton", startPanel.transform, "MENU_PRESS_ANY_BUTTON");

			MainMenuMainPanel mainPanel = MenuParts.Screen<MainMenuMainPanel>("MainPanel", menu.transform, true);
			StandardButton continueButton = MenuParts.Button<StandardButton>("Continue", mainPanel.transform, "MENU_CONTINUE", 0);
			ContinueButton continueGame = continueButton.gameObject.AddComponent<ContinueButton>();
			Fields.Set(continueGame, "mainCanvasGroup", menu.CanvasGroup);
			Fields.Set(continueGame, "loadingIcon", loadingIcon);
			Fields.Set(continueGame, "modalBox", modal);

			StandardButton newGameButton = MenuParts.Button<StandardButton>("NewGame", mainPanel.transform, "MENU_NEW_GAME", 1);
			NewGameButton newGame = newGameButton.gameObject.AddComponent<NewGameButton>();
			Fields.Set(newGame, "modalBox", modal);
			Fields.Set(newGame, "mainMenuScreen", menu);
			Fields.Set(newGame, "loadingIcon", loadingIcon);

			OptionsButtonsMenuScreen options = BuildOptions(canvas.transform, stack);
			MenuParts.Button<StandardButton>("Options", mainPanel.transform, "MENU_OPTIONS", 2, () => stack.Show(options));
			MenuParts.Button<StandardButton>("Exit", mainPanel.transform, "MENU_EXIT", 3, Application.Quit);
			Fields.Set(mainPanel, "newGameButton", newGameButton.gameObject);
			Fields.Set(mainPanel, "continueButton", continueButton.gameObject);
			Fields.Set(mainPanel, "inputModule", module);

			MainMenuStartPanel start = startPanel.gameObject.AddComponent<MainMenuStartPanel>();
			Fields.Set(start, "mainMenuScreen", mainPanel);

			// Last, so that the main panel has chosen its first selection when it is shown.
			MainMenuPanelPresenter presenter = menu.gameObject.AddComponent<MainMenuPanelPresenter>();
			Fields.Set(presenter, "startScreen", startPanel);
			Fields.Set(presenter, "mainMenuScreen", mainPanel);
		}

		/// <summary>
		/// The options screen (a tab for each options screen, and Back) and the screens it leads to,
		/// under <paramref name="canvas"/> (the main menu's, and the pause menu's).
		/// </summary>
		internal static OptionsButtonsMenuScreen BuildOptions(Transform canvas, ScreenStack stack)
		{
			OptionsButtonsMenuScreen options = MenuParts.Screen<OptionsButtonsMenuScreen>("OptionsMenu", canvas, true);
			Fields.Set(options, "retainSelectionInformation", true);

			List<TabbedMenuButton> tabs = new List<TabbedMenuButton>();
			tabs.Add(Tab(options, stack, "Gameplay", "OPTIONS_GAMEPLAY", BuildGameplay(canvas, stack)));
			tabs.Add(Tab(options, stack, "Graphics", "OPTIONS_GRAPHICS", BuildGraphics(canvas, stack)));
			tabs.Add(Tab(options, stack, "Audio", "OPTIONS_AUDIO", BuildAudio(canvas, stack)));
			tabs.Add(Tab(options, stack, "Controls", "OPTIONS_CONTROLS", BuildControls(canvas, stack)));
			StandardButton back = MenuParts.Button<StandardButton>("Back", options.transform, "MENU_BACK", tabs.Count, stack.Back);
			back.gameObject.AddComponent<OptionBackButton>();
			Fields.Set(back.GetComponent<OptionBackButton>(), "parent", options);

			// The highlight that follows the selected tab.
			GameObject highlight = MenuParts.Rect("TabHighlight", options.transform, 0f, 0f, 220f, 34f);
			TabbedSelectionFollower follower = highlight.AddComponent<TabbedSelectionFollower>();
			Fields.Set(follower, "btns", tabs.ToArray());
			follower.content = (RectTransform)options.transform;
			Fields.Set(follower, "visual", highlight.AddComponent<Image>());

			Fields.Set(options, "selectOnNavigatedTo", tabs[0].gameObject);
			return options;
		}

		private static TabbedMenuButton Tab(OptionsButtonsMenuScreen options, ScreenStack stack, string name, string key, MenuScreen screen)
		{
			int row = options.GetComponentsInChildren<TabbedMenuButton>().Length;
			return MenuParts.Button<TabbedMenuButton>(name, options.transform, key, row, () => stack.Show(screen));
		}

		/// <summary>An options screen whose controls are linked top to bottom, ending with Back.</summary>
		private static OptionMenuScreen OptionScreen(string name, Transform canvas)
		{
			OptionMenuScreen screen = MenuParts.Screen<OptionMenuScreen>(name, canvas, true);
			Fields.Set(screen, "explicitNavigation", true);
			Fields.Set(screen, "direction", OptionMenuScreen.Direction.Vertical);
			return screen;
		}

		/// <summary>The Back button of an options screen: it saves what changed and goes back.</summary>
		private static void BackButton(MenuScreen screen, ScreenStack stack, int row)
		{
			StandardButton back = MenuParts.Button<StandardButton>("Back", screen.transform, "MENU_BACK", row, stack.Back);
			OptionBackButton optionBack = back.gameObject.AddComponent<OptionBackButton>();
			Fields.Set(optionBack, "parent", screen);
		}

		private static T Setter<T>(GameObject row, GameSettingSection section, GameSettingKey key) where T : BaseSettingSetter
		{
			T setter = row.AddComponent<T>();
			setter.section = section;
			setter.key = key;
			return setter;
		}

		private static OptionMenuScreen BuildGameplay(Transform canvas, ScreenStack stack)
		{
			OptionMenuScreen screen = OptionScreen("GameplayOptions", canvas);

			GameObject language = MenuParts.Row("Language", screen.transform, 0);
			MenuParts.Dropdown<StandardDropdown>("Dropdown", language.transform, "OPTIONS_LANGUAGE");
			Setter<LoadAllLanguages>(language, GameSettingSection.Gameplay, GameSettingKey.Language);

			GameObject invertY = MenuParts.Row("InvertY", screen.transform, 1);
			MenuParts.Control<Toggle>("Toggle", invertY.transform, "OPTIONS_INVERT_Y");
			Setter<ToggleSetter>(invertY, GameSettingSection.Gameplay, GameSettingKey.InvertY);

			GameObject compass = MenuParts.Row("Compass", screen.transform, 2);
			MenuParts.Control<Toggle>("Toggle", compass.transform, "OPTIONS_COMPASS");
			Setter<ToggleSetter>(compass, GameSettingSection.Interface, GameSettingKey.Compass);

			BackButton(screen, stack, 3);
			return screen;
		}

		private static OptionMenuScreen BuildGraphics(Transform canvas, ScreenStack stack)
		{
			OptionMenuScreen screen = OptionScreen("GraphicsOptions", canvas);

			GameObject resolution = MenuParts.Row("Resolution", screen.transform, 0);
			MenuParts.Dropdown<StandardDropdown>("Dropdown", resolution.transform, "OPTIONS_RESOLUTION");
			Setter<LoadAllResolutions>(resolution, GameSettingSection.Graphics, GameSettingKey.Resolution);

			GameObject fullscreen = MenuParts.Row("Fullscreen", screen.transform, 1);
			MenuParts.Control<Toggle>("Toggle", fullscreen.transform, "OPTIONS_FULLSCREEN");
			Setter<FullscreenSetter>(fullscreen, GameSettingSection.Graphics, GameSettingKey.Fullscreen);

			GameObject vSync = MenuParts.Row("VSync", screen.transform, 2);
			MenuParts.Control<Toggle>("Toggle", vSync.transform, "OPTIONS_VSYNC");
			Setter<VSyncSetter>(vSync, GameSettingSection.Graphics, GameSettingKey.VSync);

			GameObject shadows = MenuParts.Row("ShadowDistance", screen.transform, 3);
			MenuParts.Slider("Slider", shadows.transform, "OPTIONS_SHADOW_DISTANCE", 300f);
			Setter<ShadowDistanceSetter>(shadows, GameSettingSection.Graphics, GameSettingKey.ShadowDistance);

			BackButton(screen, stack, 4);
			return screen;
		}

		private static OptionMenuScreen BuildAudio(Transform canvas, ScreenStack stack)
		{
			OptionMenuScreen screen = OptionScreen("AudioOptions", canvas);
			Volume(screen, 0, "Master", "OPTIONS_MASTER_VOLUME", GameSettingKey.Master, AudioContent.MasterVolume);
			Volume(screen, 1, "Music", "OPTIONS_MUSIC_VOLUME", GameSettingKey.Music, AudioContent.MusicVolume);
			Volume(screen, 2, "Effects", "OPTIONS_SFX_VOLUME", GameSettingKey.Effects, AudioContent.SfxVolume);
			BackButton(screen, stack, 3);
			return screen;
		}

		private static void Volume(MenuScreen screen, int row, string name, string key, GameSettingKey setting, string mixerParameter)
		{
			GameObject volume = MenuParts.Row(name, screen.transform, row);
			MenuParts.Slider("Slider", volume.transform, key, 1f);
			AudioSliderSetter setter = Setter<AudioSliderSetter>(volume, GameSettingSection.Audio, setting);
			Fields.Set(setter, "paramName", mixerParameter);
		}

		/// <summary>
		/// The controls screen: the bindings list (an action's name and a button showing its
		/// bindings, which rebinds it when pressed), Reset and Back. Its navigation is linked once
		/// the list is made, so the screen comes after the list.
		/// </summary>
		private static OptionMenuScreen BuildControls(Transform canvas, ScreenStack stack)
		{
			GameObject ui = MenuParts.Rect("ControlsOptions", canvas, 0f, 0f, 800f, 600f);
			GameObject actions = MenuParts.Rect("Actions", ui.transform, -150f, 0f, 200f, 400f);
			GameObject bindings = MenuParts.Rect("Bindings", ui.transform, 100f, 0f, 200f, 400f);

			BindingGUI bindingGui = ui.AddComponent<BindingGUI>();
			bindingGui.actionContainer = actions;
			bindingGui.bindingContainer = bindings;
			bindingGui.actionItemPrefab = Prefab("ActionItem", false);
			bindingGui.bindingItemPrefab = Prefab("BindingItem", true);

			GameObject buttons = MenuParts.Rect("Buttons", ui.transform, 0f, -250f, 400f, 40f);
			MenuParts.Button<StandardButton>("Reset", buttons.transform, "OPTIONS_RESET_BINDINGS", 0, bindingGui.Reset);

			ui.AddComponent<CanvasGroup>();
			OptionMenuScreen screen = ui.AddComponent<OptionMenuScreen>();
			Fields.Set(screen, "hideOnAwake", true);
			Fields.Set(screen, "explicitNavigation", true);
			Fields.Set(screen, "direction", OptionMenuScreen.Direction.Vertical);
			BackButton(screen, stack, 8);
			return screen;
		}

		/// <summary>A list item prefab: a text, on a button where <paramref name="button"/>.</summary>
		private static GameObject Prefab(string name, bool button)
		{
			GameObject prefab = EngineHost.CreatePrefab(name);
			prefab.AddComponent<RectTransform>();
			GameObject text = EngineHost.CreatePrefab("Text");
			text.AddComponent<RectTransform>();
			text.AddComponent<Text>();
			text.transform.SetParent(prefab.transform, false);
			if (button)
			{
				prefab.AddComponent<Image>();
				prefab.AddComponent<StandardButton>();
			}

			return prefab;
		}
	}
}
