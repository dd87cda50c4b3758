using System;
using System.Collections.Generic;
using InControl;
using Interface;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using WelviDex.SettingStorage;

namespace Host
{
	/// <summary>
	/// The in-game interface a game session holds (kept across its levels, cleaned up when it ends):
	/// the UI's event system; the pause menu (the system pause: Resume, Options, Save, Main menu) on
	/// its pausing screen stack, with the options screens and a modal box; the light pause screen;
	/// the in-game menu with the map (the in-game pause), its areas and the player's marker; the
	/// dialogue box; and the HUD: the interaction prompt, the tutorial prompt with a button prompt
	/// layout for each part, the area banner, the compass strip and needle, and the notification
	/// pop-up.
	/// </summary>
	public static class InGameUi
	{
		public const string Root = "IngameMenu";

		/// <summary>The language key of the saving pop-up's text.</summary>
		public const string SavingKey = "NOTIFICATION_SAVING";

		/// <summary>The in-game menu's animator states (played on the in-game pause and resume).</summary>
		public const string OnPauseState = "InGameMenuOnPause";
		public const string OnResumeState = "InGameMenuOnResume";

		/// <summary>The HUD animators' triggers.</summary>
		public const string ShowTrigger = "Show";
		public const string HideTrigger = "Hide";
		public const string DiscoveredTrigger = "Discovered";
		public const string InstantHideTrigger = "InstantHide";

		/// <summary>
		/// Builds the in-game interface. <paramref name="view"/> is the transform the compass
		/// follows (the camera; none: no compass needle), <paramref name="areas"/> the world's areas
		/// the map shows once unlocked.
		/// </summary>
		public static GameObject Build(Transform view, Area[] areas)
		{
			GameObject root = MenuParts.Rect(Root, null, 0f, 0f, 1920f, 1080f);
			root.AddComponent<Canvas>();
			CanvasGroup rootGroup = root.AddComponent<CanvasGroup>();
			root.AddComponent<IngameMenuContainer>();
			InControlInputModule module = MenuParts.EventSystem(root.transform);

			PausableScreenStack stack = root.AddComponent<PausableScreenStack>();
			Fields.Set(stack, "inputModule", module);
			Fields.Set(stack, "pauseType", PauseHandler.PauseType.System);
			MenuParts.ModalBox(root.transform);

			BuildPauseMenu(root, rootGroup, stack);

			MenuScreen litePause = MenuParts.Screen<MenuScreen>("LitePauseScreen", root.transform, true);
			MenuParts.Label("Paused", litePause.transform, "MENU_PAUSED");
			Fields.Set(root.AddComponent<LitePause>(), "screen", litePause);

			BuildInGameMenu(root.transform, areas);
			BuildDialogueBox(root.transform);
			BuildInteractionPrompt(root.transform);
			BuildTutorialPrompt(root.transform);
			BuildAreaBanner(root.transform);
			BuildCompass(root.transform, view);
			BuildNotification(root.transform);
			return root;
		}

		/// <summary>
		/// The tutorial (held by the level where it runs): it teaches the moves one at a time, and
		/// the tutorial prompt shows each one's localized action and condition.
		/// </summary>
		public static Tutorial BuildTutorial()
		{
			Tutorial tutorial = new GameObject("Tutorial").AddComponent<Tutorial>();
			Fields.Set(tutorial, "moveLabel", "TUTORIAL_MOVE");
			Fields.Set(tutorial, "jumpLabel", "TUTORIAL_JUMP");
			Fields.Set(tutorial, "transformLabel", "TUTORIAL_TRANSFORM");
			Fields.Set(tutorial, "flapLabel", "TUTORIAL_FLAP");
			Fields.Set(tutorial, "bankLabel", "TUTORIAL_BANK");
			Fields.Set(tutorial, "enterFreelookLabel", "TUTORIAL_FREELOOK");
			Fields.Set(tutorial, "resetChaseLabel", "TUTORIAL_RESET_CAMERA");
			Fields.Set(tutorial, "jumpingConditionLabel", "TUTORIAL_WHILE_JUMPING");
			Fields.Set(tutorial, "flyingConditionLabel", "TUTORIAL_WHILE_FLYING");
			return tutorial;
		}

		private static void BuildPauseMenu(GameObject root, CanvasGroup rootGroup, PausableScreenStack stack)
		{
			PauseScreen pauseMenu = MenuParts.Screen<PauseScreen>("PauseMenu", root.transform, true);
			PersistenceActions persistence = root.AddComponent<PersistenceActions>();

			StandardButton resume = MenuParts.Button<StandardButton>("Resume", pauseMenu.transform, "MENU_RESUME", 0);
			resume.gameObject.AddComponent<IngameMainMenuResumeButton>();

			OptionsButtonsMenuScreen options = MainMenuScene.BuildOptions(root.transform, stack);
			MenuParts.Button<StandardButton>("Options", pauseMenu.transform, "MENU_OPTIONS", 1, () => stack.Show(options));

			StandardButton save = MenuParts.Button<StandardButton>("Save", pauseMenu.transform, "MENU_SAVE", 2, persistence.Save);
			Fields.Set(save.gameObject.AddComponent<SaveButton>(), "containerScreen", pauseMenu);

			StandardButton mainMenu = MenuParts.Button<StandardButton>("MainMenu", pauseMenu.transform, "MENU_RETURN_TO_MAIN_MENU", 3);
			Fields.Set(mainMenu.gameObject.AddComponent<ReturnToMainMenuButton>(), "group", rootGroup);

			Fields.Set(pauseMenu, "selectOnNavigatedTo", resume.gameObject);
			Fields.Set(stack, "firstNavigatable", pauseMenu);
		}

		/// <summary>
		/// The in-game menu (opened by the in-game pause) with its map screen: the map's pieces (one
		/// an area, shown once it is unlocked), the player's marker, the area's name, the edge arrows
		/// and Back.
		/// </summary>
		private static void BuildInGameMenu(Transform root, Area[] areas)
		{
			GameObject menuObject = MenuParts.Rect("InGameMenu", root, 0f, 0f, 1920f, 1080f);
			RuntimeAnimatorController controller = EngineHost.CreateAnimatorController("InGameMenu");
			EngineHost.AddAnimatorState(controller, 0, OnPauseState, 0.25f);
			EngineHost.AddAnimatorState(controller, 0, OnResumeState, 0.25f);
			menuObject.AddComponent<Animator>().runtimeAnimatorController = controller;

			MapMenuScreen mapScreen = MenuParts.Screen<MapMenuScreen>("MapScreen", menuObject.transform, true);
			GameObject viewport = MenuParts.Rect("Viewport", mapScreen.transform, 0f, 0f, 800f, 600f);
			ScrollRect scrollRect = viewport.AddComponent<ScrollRect>();
			GameObject content = MenuParts.Rect("MapContent", viewport.transform, 0f, 0f, 2048f, 2048f);
			scrollRect.content = (RectTransform)content.transform;

			List<MapArea> pieces = new List<MapArea>();
			foreach (Area area in areas)
			{
				MapArea piece = new MapArea();
				Fields.Set(piece, "area", area);
				Fields.Set(piece, "image", MenuParts.Rect("Piece " + area.Name, content.transform, 0f, 0f, 2048f, 2048f).AddComponent<Image>());
				pieces.Add(piece);
			}

			Fields.Set(content.AddComponent<MapStack>(), "pieces", pieces.ToArray());
			GameObject playerMarker = MenuParts.Rect("PlayerMarker", content.transform, 0f, 0f, 32f, 32f);
			playerMarker.AddComponent<Image>();
			playerMarker.AddComponent<PlayerMapMarker>();

			TextMeshProUGUI areaName = MenuParts.Rect("MapAreaName", mapScreen.transform, 0f, 280f).AddComponent<TextMeshProUGUI>();
			Fields.Set(mapScreen.gameObject.AddComponent<MapAreaName>(), "areaNameText", areaName);

			GameObject arrows = MenuParts.Rect("Arrows", mapScreen.transform, 0f, 0f, 800f, 600f);
			Map map = mapScreen.gameObject.AddComponent<Map>();
			map.scrollRect = scrollRect;
			map.screen = mapScreen;
			map.goToPlayer = true;
			map.swoopTime = 0.5f;
			map.arrowGroup = arrows.AddComponent<CanvasGroup>();
			map.top = MenuParts.Rect("Top", arrows.transform, 0f, 280f, 32f, 32f).AddComponent<Image>();
			map.bottom = MenuParts.Rect("Bottom", arrows.transform, 0f, -280f, 32f, 32f).AddComponent<Image>();
			map.left = MenuParts.Rect("Left", arrows.transform, -380f, 0f, 32f, 32f).AddComponent<Image>();
			map.right = MenuParts.Rect("Right", arrows.transform, 380f, 0f, 32f, 32f).AddComponent<Image>();
			Fields.Set(map, "worldSize", new Vector2(2048f, 2048f));

			StandardButton back = MenuParts.Button<StandardButton>("MapBack", mapScreen.transform, "MENU_BACK", 8);
			Fields.Set(back.gameObject.AddComponent<MapBackButton>(), "menuScreen", mapScreen);

			InGameMenu menu = menuObject.AddComponent<InGameMenu>();
			menu.screens.Add(mapScreen);
			menu.ShowOnStart = mapScreen;
			menu.firstButton = back.gameObject;
		}

		/// <summary>
		/// The dialogue box: its progress and end sounds (zone-mapped families, see
		/// <see cref="AudioContent.ZoneSoundFamilies"/>) and its text, written by the typewriter
		/// animator.
		/// </summary>
		public static DialogueBox BuildDialogueBox(Transform root)
		{
			GameObject box = MenuParts.Rect("DialogueBox", root, 0f, -380f, 1200f, 200f);
			DialogueBox dialogueBox = box.AddComponent<DialogueBox>();
			Fields.Set(dialogueBox, "progressAudioGroupName", AudioContent.DialogueProgressSound);
			Fields.Set(dialogueBox, "endAudioGroupName", AudioContent.DialogueEndSound);
			GameObject text = MenuParts.Rect("Text", box.transform, 0f, 0f, 1100f, 160f);
			TextMeshProUGUI line = text.AddComponent<TextMeshProUGUI>();
			Fields.Set(text.AddComponent<TypewriterTextAnimator>(), "label", line);
			return dialogueBox;
		}

		/// <summary>
		/// The interaction prompt: the plate (its show and hide triggers and its canvas group) with
		/// the interact button's image and the act's text, in a canvas group that cinematics fade.
		/// </summary>
		public static InteractionElement BuildInteractionPrompt(Transform root)
		{
			GameObject prompt = MenuParts.Rect("InteractionPrompt", root, 0f, -200f, 400f, 60f);
			CanvasGroup cinematicGroup = prompt.AddComponent<CanvasGroup>();
			GameObject plate = MenuParts.Rect("Plate", prompt.transform, 0f, 0f, 400f, 60f);
			CanvasGroup group = plate.AddComponent<CanvasGroup>();
			Animator animator = plate.AddComponent<Animator>();
			animator.runtimeAnimatorController = EngineHost.CreateAnimatorController("InteractionPrompt");
			MenuParts.Rect("Icon", plate.transform, -160f, 0f, 50f, 50f).AddComponent<Image>();
			MenuParts.Rect("Text", plate.transform, 40f, 0f, 300f, 50f).AddComponent<TextMeshProUGUI>();

			InteractionElement element = plate.AddComponent<InteractionElement>();
			Fields.Set(element, "show", MenuParts.Trigger(animator, ShowTrigger));
			Fields.Set(element, "hide", MenuParts.Trigger(animator, HideTrigger));
			Fields.Set(element, "instantHide", MenuParts.Trigger(animator, InstantHideTrigger));
			Fields.Set(element, "canvasGroup", group);
			Fields.Set(element, "cinematicCanvasGroup", cinematicGroup);
			return element;
		}

		/// <summary>
		/// The tutorial prompt: the action's and the condition's texts, and for each part the
		/// prompts of its buttons (inactive until the part is shown).
		/// </summary>
		private static void BuildTutorialPrompt(Transform root)
		{
			GameObject prompt = MenuParts.Rect("TutorialPrompt", root, 0f, -300f, 600f, 120f);
			CanvasGroup group = prompt.AddComponent<CanvasGroup>();
			group.alpha = 0f;
			Text action = MenuParts.Text("Action", prompt.transform, null, 0f, 30f);
			Text condition = MenuParts.Text("Condition", prompt.transform, null, 0f, -30f);

			GameObject[] layouts = new GameObject[(int)Tutorial.TutorialPart.COUNT];
			layouts[(int)Tutorial.TutorialPart.Move] = Layout(prompt.transform, Tutorial.TutorialPart.Move, typeof(PlayerActionSpriteMoveForward), typeof(PlayerActionSpriteMoveLeft), typeof(PlayerActionSpriteMoveBackward), typeof(PlayerActionSpriteMoveRight));
			layouts[(int)Tutorial.TutorialPart.Jump] = Layout(prompt.transform, Tutorial.TutorialPart.Jump, typeof(PlayerActionSpriteJump));
			layouts[(int)Tutorial.TutorialPart.Lantern] = Layout(prompt.transform, Tutorial.TutorialPart.Lantern, typeof(PlayerActionSpriteToggleLantern));
			layouts[(int)Tutorial.TutorialPart.Transform] = Layout(prompt.transform, Tutorial.TutorialPart.Transform, typeof(PlayerActionSpriteTransform));
			layouts[(int)Tutorial.TutorialPart.Flap] = Layout(prompt.transform, Tutorial.TutorialPart.Flap, typeof(PlayerActionSpriteFlap));
			layouts[(int)Tutorial.TutorialPart.Bank] = Layout(prompt.transform, Tutorial.TutorialPart.Bank, typeof(PlayerActionSpriteBankLeft), typeof(PlayerActionSpriteBankRight));
			layouts[(int)Tutorial.TutorialPart.EnterFreelookCam] = Layout(prompt.transform, Tutorial.TutorialPart.EnterFreelookCam, typeof(ButtonActionSprite));
			Fields.Set(layouts[(int)Tutorial.TutorialPart.EnterFreelookCam].GetComponentInChildren<ButtonActionSprite>(true), "button", InputControlType.RightStickButton);
			layouts[(int)Tutorial.TutorialPart.ResetChaseCam] = Layout(prompt.transform, Tutorial.TutorialPart.ResetChaseCam, typeof(PlayerActionSpriteResetChase));

			TutorialAssistant assistant = prompt.AddComponent<TutorialAssistant>();
			Fields.Set(assistant, "canvasGroup", group);
			Fields.Set(assistant, "actionText", action);
			Fields.Set(assistant, "conditionText", condition);
			Fields.Set(assistant, "layouts", layouts);
		}

		/// <summary>A part's (inactive) layout: a prompt image for each action sprite type.</summary>
		private static GameObject Layout(Transform parent, Tutorial.TutorialPart part, params Type[] sprites)
		{
			GameObject layout = MenuParts.Rect(part + "Layout", parent, 0f, 0f, 400f, 60f);
			for (int i = 0; i < sprites.Length; i++)
			{
				GameObject image = MenuParts.Rect("Prompt" + i, layout.transform, i * 60f, 0f, 50f, 50f);
				image.AddComponent<Image>();
				image.AddComponent(sprites[i]);
			}

			layout.SetActive(false);
			return layout;
		}

		/// <summary>The banner naming the area entered (and whether it was discovered).</summary>
		private static void BuildAreaBanner(Transform root)
		{
			GameObject banner = MenuParts.Rect("AreaBanner", root, 0f, 350f, 800f, 120f);
			Animator animator = banner.AddComponent<Animator>();
			animator.runtimeAnimatorController = EngineHost.CreateAnimatorController("AreaBanner");
			TextMeshProUGUI areaName = MenuParts.Rect("AreaName", banner.transform, 0f, 0f).AddComponent<TextMeshProUGUI>();
			GameObject discovered = MenuParts.Rect("Discovered", banner.transform, 0f, -40f);
			CanvasGroup discoveredGroup = discovered.AddComponent<CanvasGroup>();
			TextMeshProUGUI discoveredText = discovered.AddComponent<TextMeshProUGUI>();
			discoveredText.text = "AREA_DISCOVERED";
			GameObject mapNotice = MenuParts.Rect("MapNotice", banner.transform, 0f, -80f);
			CanvasGroup mapGroup = mapNotice.AddComponent<CanvasGroup>();
			TextMeshProUGUI mapText = mapNotice.AddComponent<TextMeshProUGUI>();
			mapText.text = "AREA_ADDED_TO_MAP";

			AreaText areaText = banner.AddComponent<AreaText>();
			Fields.Set(areaText, "areaText", areaName);
			Fields.Set(areaText, "mapText", mapText);
			Fields.Set(areaText, "discoveredText", discoveredText);
			Fields.Set(areaText, "discoveredTrigger", MenuParts.Trigger(animator, DiscoveredTrigger));
			Fields.Set(areaText, "mapNotificationGroup", mapGroup);
			Fields.Set(areaText, "discoveredContainerGroup", discoveredGroup);
		}

		/// <summary>
		/// The compass strip (heading letters, separators and tracked points, shown in the overworld
		/// when the compass setting is on) and, with a view to follow, the needle.
		/// </summary>
		private static void BuildCompass(Transform root, Transform view)
		{
			GameObject compassObject = MenuParts.Rect("Compass", root, 0f, 480f, 600f, 60f);
			Animator animator = compassObject.AddComponent<Animator>();
			animator.runtimeAnimatorController = EngineHost.CreateAnimatorController("Compass");
			GameObject bar = MenuParts.Rect("Bar", compassObject.transform, 0f, 0f, 600f, 60f);
			GameObject headings = MenuParts.Rect("Headings", bar.transform, 0f, 0f, 600f, 60f);
			GameObject trackers = MenuParts.Rect("Trackers", bar.transform, 0f, 0f, 600f, 60f);

			// The templates are inactive: each copy is set up, then activated (a letter's text is
			// its key, which its localized text translates once active).
			GameObject letter = MenuParts.Rect("LetterTemplate", compassObject.transform, 0f, 0f, 40f, 40f);
			letter.AddComponent<TextMeshProUGUI>();
			letter.AddComponent<LocalizedTextMeshProText>();
			letter.SetActive(false);
			GameObject separator = MenuParts.Rect("SeparatorTemplate", compassObject.transform, 0f, 0f, 4f, 20f);
			separator.AddComponent<Image>();
			separator.SetActive(false);
			GameObject trackPoint = MenuParts.Rect("TrackPointTemplate", compassObject.transform, 0f, 0f, 20f, 20f);
			trackPoint.AddComponent<Image>();
			trackPoint.SetActive(false);

			GameSettingBoolValue showSetting = new GameSettingBoolValue();
			Fields.Set(showSetting, "section", GameSettingSection.Interface);
			Fields.Set(showSetting, "key", GameSettingKey.Compass);

			StraightCompass compass = compassObject.AddComponent<StraightCompass>();
			Fields.Set(compass, "bar", (RectTransform)bar.transform);
			Fields.Set(compass, "trackingTransform", view);
			Fields.Set(compass, "headingsContainer", (RectTransform)headings.transform);
			Fields.Set(compass, "trackingContainer", (RectTransform)trackers.transform);
			Fields.Set(compass, "letterTemplate", letter);
			Fields.Set(compass, "separatorTemplate", separator);
			Fields.Set(compass, "trackPointTemplate", trackPoint);
			Fields.Set(compass, "show", MenuParts.Trigger(animator, ShowTrigger));
			Fields.Set(compass, "hide", MenuParts.Trigger(animator, HideTrigger));
			Fields.Set(compass, "showCompassSetting", showSetting);

			if (view != null)
			{
				GameObject needle = MenuParts.Rect("Needle", root, 880f, 460f, 80f, 80f);
				GameObject pointer = MenuParts.Rect("Pointer", needle.transform, 0f, 0f, 10f, 70f);
				pointer.AddComponent<Image>();
				Compass compassNeedle = needle.AddComponent<Compass>();
				Fields.Set(compassNeedle, "pointer", (RectTransform)pointer.transform);
				Fields.Set(compassNeedle, "trackingTransform", view);
			}
		}

		/// <summary>The pop-up for saving (with its icon), the connection's status and signing out.</summary>
		private static void BuildNotification(Transform root)
		{
			GameObject notification = MenuParts.Rect("Notification", root, 800f, -450f, 300f, 60f);
			CanvasGroup group = notification.AddComponent<CanvasGroup>();
			TextMeshProUGUI text = MenuParts.Rect("Text", notification.transform).AddComponent<TextMeshProUGUI>();
			GameObject icon = MenuParts.Rect("SaveIcon", notification.transform, -120f, 0f, 40f, 40f);
			icon.AddComponent<Image>();
			CanvasGroup iconGroup = icon.AddComponent<CanvasGroup>();
			iconGroup.alpha = 0f;

			NotificationGUI gui = notification.AddComponent<NotificationGUI>();
			Fields.Set(gui, "uiText", text);
			Fields.Set(gui, "group", group);
			Fields.Set(gui, "saveImageGroup", iconGroup);
			Fields.Set(gui, "savingTranslationKey", SavingKey);
		}
	}
}
