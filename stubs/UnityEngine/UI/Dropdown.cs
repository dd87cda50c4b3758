// Part of the engine stand-in (UnityEngine.UI): a dropdown. It keeps its options and value (a
// change shows the option in the caption and raises onValueChanged). A click or submit opens the
// list: one toggle item an option (made from the template's item if there is one), the current one
// selected, and a blocker behind it; choosing an item sets the value and closes the list, and
// cancel closes it.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// A selectable that shows one of a list of options and opens the list to choose another.
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler, ICancelHandler
	{
		/// <summary>One item of the open list.</summary>
		protected internal class DropdownItem : MonoBehaviour, IPointerEnterHandler, ICancelHandler
		{
			[SerializeField] private Text m_Text;
			[SerializeField] private Image m_Image;
			[SerializeField] private RectTransform m_RectTransform;
			[SerializeField] private Toggle m_Toggle;
			[NonSerialized] internal Dropdown ownerDropdown;

			public Text text
			{
				get { return m_Text; }
				set { m_Text = value; }
			}

			public Image image
			{
				get { return m_Image; }
				set { m_Image = value; }
			}

			public RectTransform rectTransform
			{
				get { return m_RectTransform; }
				set { m_RectTransform = value; }
			}

			public Toggle toggle
			{
				get { return m_Toggle; }
				set { m_Toggle = value; }
			}

			public virtual void OnPointerEnter(PointerEventData eventData)
			{
				if (EventSystem.current != null)
				{
					EventSystem.current.SetSelectedGameObject(gameObject);
				}
			}

			public virtual void OnCancel(BaseEventData eventData)
			{
				Dropdown dropdown = ownerDropdown != null ? ownerDropdown : GetComponentInParent<Dropdown>();
				if (dropdown != null)
				{
					dropdown.Hide();
				}
			}
		}

		/// <summary>One option: a text and an image.</summary>
		[Serializable]
		public class OptionData
		{
			[SerializeField] private string m_Text;
			[SerializeField] private Sprite m_Image;

			public OptionData()
			{
			}

			public OptionData(string text)
			{
				this.text = text;
			}

			public string text
			{
				get { return m_Text; }
				set { m_Text = value; }
			}

			public Sprite image
			{
				get { return m_Image; }
				set { m_Image = value; }
			}
		}

		/// <summary>The list of options.</summary>
		[Serializable]
		public class OptionDataList
		{
			[SerializeField] private List<OptionData> m_Options;

			public OptionDataList()
			{
				options = new List<OptionData>();
			}

			public List<OptionData> options
			{
				get { return m_Options; }
				set { m_Options = value; }
			}
		}

		/// <summary>The event raised with the new value when the dropdown changes.</summary>
		[Serializable]
		public class DropdownEvent : UnityEvent<int>
		{
		}

		[SerializeField] private RectTransform m_Template;
		[SerializeField] private Text m_CaptionText;
		[SerializeField] private int m_Value;
		[SerializeField] private OptionDataList m_Options = new OptionDataList();
		[SerializeField] private DropdownEvent m_OnValueChanged = new DropdownEvent();

		[NonSerialized] private GameObject m_Dropdown;
		[NonSerialized] private GameObject m_Blocker;
		[NonSerialized] private List<DropdownItem> m_Items = new List<DropdownItem>();

		protected Dropdown()
		{
		}

		public Text captionText
		{
			get { return m_CaptionText; }
			set
			{
				m_CaptionText = value;
				RefreshShownValue();
			}
		}

		public List<OptionData> options
		{
			get { return m_Options.options; }
			set
			{
				m_Options.options = value;
				RefreshShownValue();
			}
		}

		public DropdownEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		/// <summary>
		/// The chosen option's index; setting it (to another index, with options present) clamps it,
		/// shows it and raises onValueChanged.
		/// </summary>
		public int value
		{
			get { return m_Value; }
			set
			{
				if (Application.isPlaying && (value == m_Value || options.Count == 0))
				{
					return;
				}

				m_Value = Mathf.Clamp(value, 0, options.Count - 1);
				RefreshShownValue();
				m_OnValueChanged.Invoke(m_Value);
			}
		}

		protected override void Awake()
		{
			base.Awake();
			if (m_Template != null)
			{
				m_Template.gameObject.SetActive(false);
			}
		}

		protected override void Start()
		{
			base.Start();
			RefreshShownValue();
		}

		protected override void OnDisable()
		{
			ImmediateDestroyDropdownList();
			if (m_Blocker != null)
			{
				DestroyBlocker(m_Blocker);
			}

			m_Blocker = null;
			base.OnDisable();
		}

		/// <summary>Shows the chosen option's text in the caption.</summary>
		public void RefreshShownValue()
		{
			OptionData data = options.Count > 0 ? options[Mathf.Clamp(m_Value, 0, options.Count - 1)] : new OptionData();
			if (m_CaptionText != null)
			{
				m_CaptionText.text = data.text ?? "";
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			Show();
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
			Show();
		}

		public virtual void OnCancel(BaseEventData eventData)
		{
			Hide();
		}

		/// <summary>Whether the list is open.</summary>
		private bool isShown
		{
			get { return m_Dropdown != null; }
		}

		/// <summary>Opens the list, selects the chosen item and puts a blocker behind the list.</summary>
		public void Show()
		{
			if (!IsActive() || !IsInteractable() || isShown)
			{
				return;
			}

			Canvas rootCanvas = null;
			for (Transform t = transform; t != null; t = t.parent)
			{
				Canvas c = t.GetComponent<Canvas>();
				if (c != null && c.isActiveAndEnabled)
				{
					rootCanvas = c;
				}
			}

			Transform listParent = transform;
			if (m_Template != null)
			{
				m_Template.gameObject.SetActive(true);
				m_Dropdown = CreateDropdownList(m_Template.gameObject);
				listParent = m_Template.parent;
				m_Template.gameObject.SetActive(false);
			}
			else
			{
				// Unity's Dropdown does not open at all without a valid template. This stub opens
				// a bare list under the dropdown instead, and its items get a toggle but no text
				// or image.
				m_Dropdown = new GameObject("Dropdown List", typeof(RectTransform));
			}

			m_Dropdown.name = "Dropdown List";
			m_Dropdown.transform.SetParent(listParent, false);
			// The list is shown where it stands. Unity also sizes and places the list and its
			// items, and gives the list its own canvas sorted above the rest. This stub does
			// neither, so the blocker takes a sorting order only when the template already carries
			// a canvas.
			m_Dropdown.SetActive(true);

			Toggle itemToggle = m_Dropdown.GetComponentInChildren<Toggle>(true);
			DropdownItem itemTemplate = null;
			if (itemToggle != null)
			{
				itemTemplate = itemToggle.GetComponent<DropdownItem>();
				if (itemTemplate == null)
				{
					itemTemplate = itemToggle.gameObject.AddComponent<DropdownItem>();
					itemTemplate.toggle = itemToggle;
					itemTemplate.text = itemToggle.GetComponentInChildren<Text>(true);
					itemTemplate.rectTransform = itemToggle.transform as RectTransform;
				}

				itemTemplate.gameObject.SetActive(true);
			}

			m_Items.Clear();
			Toggle previous = null;
			for (int i = 0; i < options.Count; i++)
			{
				DropdownItem item = AddItem(options[i], i, itemTemplate);
				item.toggle.isOn = value == i;
				Toggle toggle = item.toggle;
				toggle.onValueChanged.AddListener(x => OnSelectItem(toggle));
				if (previous != null)
				{
					Navigation previousNavigation = previous.navigation;
					Navigation toggleNavigation = toggle.navigation;
					previousNavigation.mode = Navigation.Mode.Explicit;
					toggleNavigation.mode = Navigation.Mode.Explicit;
					previousNavigation.selectOnDown = toggle;
					previousNavigation.selectOnRight = toggle;
					toggleNavigation.selectOnLeft = previous;
					toggleNavigation.selectOnUp = previous;
					previous.navigation = previousNavigation;
					toggle.navigation = toggleNavigation;
				}

				previous = toggle;
			}

			if (itemTemplate != null)
			{
				itemTemplate.gameObject.SetActive(false);
			}

			foreach (DropdownItem item in m_Items)
			{
				if (item.toggle.isOn)
				{
					item.toggle.Select();
				}
			}

			m_Blocker = CreateBlocker(rootCanvas);
		}

		private DropdownItem AddItem(OptionData data, int index, DropdownItem itemTemplate)
		{
			DropdownItem item;
			if (itemTemplate != null)
			{
				item = CreateItem(itemTemplate);
				item.transform.SetParent(itemTemplate.transform.parent, false);
			}
			else
			{
				GameObject go = new GameObject("Item", typeof(RectTransform));
				go.transform.SetParent(m_Dropdown.transform, false);
				item = go.AddComponent<DropdownItem>();
				item.rectTransform = (RectTransform)go.transform;
				item.toggle = go.AddComponent<Toggle>();
			}

			item.ownerDropdown = this;
			item.gameObject.SetActive(true);
			item.gameObject.name = "Item " + index + (data.text != null ? ": " + data.text : "");
			if (item.toggle == null)
			{
				item.toggle = item.GetComponent<Toggle>();
				if (item.toggle == null)
				{
					item.toggle = item.gameObject.AddComponent<Toggle>();
				}
			}

			item.toggle.isOn = false;
			if (item.text != null)
			{
				item.text.text = data.text;
			}

			if (item.image != null)
			{
				item.image.sprite = data.image;
				item.image.enabled = item.image.sprite != null;
			}

			m_Items.Add(item);
			return item;
		}

		private void OnSelectItem(Toggle toggle)
		{
			if (!toggle.isOn)
			{
				toggle.isOn = true;
			}

			int selectedIndex = -1;
			for (int i = 0; i < m_Items.Count; i++)
			{
				if (m_Items[i].toggle == toggle)
				{
					selectedIndex = i;
					break;
				}
			}

			if (selectedIndex < 0)
			{
				return;
			}

			value = selectedIndex;
			Hide();
		}

		/// <summary>A full-screen object under the root canvas, behind the list, that closes it when clicked.</summary>
		protected virtual GameObject CreateBlocker(Canvas rootCanvas)
		{
			GameObject blocker = new GameObject("Blocker", typeof(RectTransform));
			RectTransform blockerRect = (RectTransform)blocker.transform;
			if (rootCanvas != null)
			{
				blockerRect.SetParent(rootCanvas.transform, false);
			}

			blockerRect.anchorMin = Vector2.zero;
			blockerRect.anchorMax = Vector2.one;
			blockerRect.sizeDelta = Vector2.zero;

			Canvas blockerCanvas = blocker.AddComponent<Canvas>();
			blockerCanvas.overrideSorting = true;
			Canvas listCanvas = m_Dropdown != null ? m_Dropdown.GetComponent<Canvas>() : null;
			if (listCanvas != null)
			{
				blockerCanvas.sortingLayerID = listCanvas.sortingLayerID;
				blockerCanvas.sortingOrder = listCanvas.sortingOrder - 1;
			}

			Image blockerImage = blocker.AddComponent<Image>();
			blockerImage.color = Color.clear;

			Button blockerButton = blocker.AddComponent<Button>();
			blockerButton.onClick.AddListener(Hide);
			return blocker;
		}

		protected virtual void DestroyBlocker(GameObject blocker)
		{
			Destroy(blocker);
		}

		protected virtual GameObject CreateDropdownList(GameObject template)
		{
			return (GameObject)Instantiate(template);
		}

		protected virtual void DestroyDropdownList(GameObject dropdownList)
		{
			Destroy(dropdownList);
		}

		protected virtual DropdownItem CreateItem(DropdownItem itemTemplate)
		{
			return (DropdownItem)Instantiate(itemTemplate);
		}

		protected virtual void DestroyItem(DropdownItem item)
		{
		}

		/// <summary>Closes the list (at once: the stand-in does not fade it), removes the blocker and selects the dropdown.</summary>
		public void Hide()
		{
			if (m_Dropdown != null)
			{
				ImmediateDestroyDropdownList();
			}

			if (m_Blocker != null)
			{
				DestroyBlocker(m_Blocker);
			}

			m_Blocker = null;
			Select();
		}

		private void ImmediateDestroyDropdownList()
		{
			foreach (DropdownItem item in m_Items)
			{
				if (item != null)
				{
					DestroyItem(item);
				}
			}

			m_Items.Clear();
			if (m_Dropdown != null)
			{
				DestroyDropdownList(m_Dropdown);
			}

			m_Dropdown = null;
		}
	}
}
