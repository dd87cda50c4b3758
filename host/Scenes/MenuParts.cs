using System;
using Interface;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// The UI parts the menu scenes hold, built as their prefabs would be: rectangles placed in
	/// their parent, screens with their canvas group, buttons and option rows with localized labels
	/// (the label's text is its localization key until LocalizedTextMeshProText translates it).
	/// </summary>
	public static class MenuParts
	{
		/// <summary>Distance between two rows of a menu, top to bottom.</summary>
		public const float RowHeight = 40f;

		/// <summary>A UI rectangle under <paramref name="parent"/> at (x, y) in it.</summary>
		public static GameObject Rect(string name, Transform parent, float x = 0f, float y = 0f, float width = 200f, float height = 30f)
		{
			GameObject ui = new GameObject(name, typeof(RectTransform));
			RectTransform rect = (RectTransform)ui.transform;
			if (parent != null)
			{
				rect.SetParent(parent, false);
			}

			rect.sizeDelta = new Vector2(width, height);
			rect.anchoredPosition = new Vector2(x, y);
			return ui;
		}

		/// <summary>
		/// A menu screen of type <typeparamref name="T"/> (with its canvas group), hidden from its
		/// Awake on when <paramref name="hidden"/>.
		/// </summary>
		public static T Screen<T>(string name, Transform parent, bool hidden, GameObject selectOnNavigatedTo = null) where T : MenuScreen
		{
			GameObject ui = Rect(name, parent, 0f, 0f, 800f, 600f);
			ui.AddComponent<CanvasGroup>();
			T screen = ui.AddComponent<T>();
			Fields.Set(screen, "hideOnAwake", hidden);
			if (selectOnNavigatedTo != null)
			{
				Fields.Set(screen, "selectOnNavigatedTo", selectOnNavigatedTo);
			}

			return screen;
		}

		/// <summary>A localized TextMesh Pro label holding its key.</summary>
		public static TextMeshProUGUI Label(string name, Transform parent, string key, float x = 0f, float y = 0f)
		{
			GameObject ui = Rect(name, parent, x, y);
			TextMeshProUGUI text = ui.AddComponent<TextMeshProUGUI>();
			text.text = key;
			ui.AddComponent<LocalizedTextMeshProText>();
			return text;
		}

		/// <summary>A localized (uGUI) text holding its key.</summary>
		public static Text Text(string name, Transform parent, string key, float x = 0f, float y = 0f)
		{
			GameObject ui = Rect(name, parent, x, y);
			Text text = ui.AddComponent<Text>();
			text.text = key;
			if (key != null)
			{
				ui.AddComponent<LocalizedText>();
			}

			return text;
		}

		/// <summary>
		/// A menu button of type <typeparamref name="T"/> at row <paramref name="row"/> (0 at the
		/// top) with its localized label; <paramref name="onClick"/> is the scene's listener.
		/// </summary>
		public static T Button<T>(string name, Transform parent, string key, int row, Action onClick = null) where T : Button
		{
			GameObject ui = Rect(name, parent, 0f, -row * RowHeight);
			ui.AddComponent<Image>();
			T button = ui.AddComponent<T>();
			ui.AddComponent<MenuButton>();
			Label("Label", ui.transform, key);
			if (onClick != null)
			{
				button.onClick.AddListener(() => onClick());
			}

			return button;
		}

		/// <summary>
		/// An option row at <paramref name="row"/>: its localized label and a control of type
		/// <typeparamref name="T"/> beside it, whose option item saves the row's screen on cancel
		/// when it changed.
		/// </summary>
		public static T Control<T>(string name, Transform row, string key) where T : Selectable
		{
			Label("Label", row, key, -150f, 0f);
			GameObject ui = Rect(name, row, 100f, 0f);
			ui.AddComponent<Image>();
			T control = ui.AddComponent<T>();
			ui.AddComponent<OptionMenuItem>().Parent = row.GetComponentInParent<MenuScreen>();
			return control;
		}

		/// <summary>An option row (the setter's object) at row <paramref name="row"/>.</summary>
		public static GameObject Row(string name, Transform parent, int row)
		{
			return Rect(name, parent, 0f, -row * RowHeight, 400f, 30f);
		}

		/// <summary>A slider from 0 to <paramref name="max"/> stepping with the arrow keys.</summary>
		public static Slider Slider(string name, Transform row, string key, float max)
		{
			Slider slider = Control<Slider>(name, row, key);
			slider.minValue = 0f;
			slider.maxValue = max;
			return slider;
		}

		/// <summary>A dropdown with its caption text and a list template.</summary>
		public static T Dropdown<T>(string name, Transform row, string key) where T : Dropdown
		{
			T dropdown = Control<T>(name, row, key);
			Text caption = Text("Caption", dropdown.transform, null);
			dropdown.captionText = caption;
			return dropdown;
		}

		/// <summary>A modal box: its header and two buttons, hidden until shown.</summary>
		public static ModalBox ModalBox(Transform parent)
		{
			GameObject ui = Rect("ModalBox", parent, 0f, 0f, 400f, 200f);
			CanvasGroup group = ui.AddComponent<CanvasGroup>();
			TextMeshProUGUI header = Rect("Header", ui.transform, 0f, 50f).AddComponent<TextMeshProUGUI>();
			StandardButton yes = ModalButton("Successful", ui.transform, -80f);
			StandardButton no = ModalButton("Unsuccessful", ui.transform, 80f);
			ModalBox box = ui.AddComponent<ModalBox>();
			Fields.Set(box, "group", group);
			Fields.Set(box, "header", header);
			Fields.Set(box, "successfulButton", yes);
			Fields.Set(box, "successfulButtonText", yes.GetComponentInChildren<TextMeshProUGUI>());
			Fields.Set(box, "unsuccessfulButton", no);
			Fields.Set(box, "unsuccessfulButtonText", no.GetComponentInChildren<TextMeshProUGUI>());
			return box;
		}

		private static StandardButton ModalButton(string name, Transform parent, float x)
		{
			GameObject ui = Rect(name, parent, x, -50f, 120f, 30f);
			ui.AddComponent<Image>();
			StandardButton button = ui.AddComponent<StandardButton>();
			Rect("Text", ui.transform).AddComponent<TextMeshProUGUI>();
			return button;
		}

		/// <summary>An animator trigger: <paramref name="trigger"/> on <paramref name="animator"/>.</summary>
		public static AnimatorTrigger Trigger(Animator animator, string trigger)
		{
			AnimatorTrigger animatorTrigger = new AnimatorTrigger();
			Fields.Set(animatorTrigger, "animator", animator);
			Fields.Set(animatorTrigger, "triggerName", trigger);
			return animatorTrigger;
		}

		/// <summary>A loading icon (hidden) under <paramref name="parent"/>.</summary>
		public static LoadingIcon LoadingIcon(Transform parent)
		{
			GameObject ui = Rect("LoadingIcon", parent, 350f, -250f, 50f, 50f);
			ui.AddComponent<CanvasGroup>().alpha = 0f;
			LoadingIcon icon = ui.AddComponent<LoadingIcon>();
			Fields.Set(icon, "showTime", 0.25f);
			Fields.Set(icon, "hideTime", 0.25f);
			return icon;
		}

		/// <summary>
		/// The UI's event system: InControl's input module with the game's action setter (Return
		/// submits, Escape cancels, arrows and the left stick move) and the auto selector.
		/// </summary>
		public static InControl.InControlInputModule EventSystem(Transform parent = null)
		{
			GameObject ui = new GameObject("EventSystem");
			if (parent != null)
			{
				ui.transform.SetParent(parent, false);
			}

			ui.AddComponent<UnityEngine.EventSystems.EventSystem>();
			InControl.InControlInputModule module = ui.AddComponent<InControl.InControlInputModule>();
			EventSystemActionSetter setter = ui.AddComponent<EventSystemActionSetter>();
			Fields.Set(setter, "submitKey", InControl.Key.Return);
			ui.AddComponent<EventSystemAutoSelector>();
			return module;
		}
	}
}
