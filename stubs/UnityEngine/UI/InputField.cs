// Part of the engine stand-in (UnityEngine.UI): a text field. It keeps its text (a change raises
// onValueChanged and shows it in the text component). Activating focuses it on the next frame;
// while focused and selected, what is typed (Input.inputString) takes the place of the selected
// text, Return ends the edit and Escape cancels it back to the text it had; ending the edit (also
// by deselecting) raises onEndEdit.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// A selectable field of editable text.
	/// </summary>
	public class InputField : Selectable, IUpdateSelectedHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler, ISubmitHandler, ICanvasElement, ILayoutElement
	{
		/// <summary>What Return does.</summary>
		public enum LineType
		{
			SingleLine = 0,
			MultiLineSubmit = 1,
			MultiLineNewline = 2
		}

		/// <summary>The event raised with the text when the edit ends.</summary>
		[Serializable]
		public class SubmitEvent : UnityEvent<string>
		{
		}

		/// <summary>The event raised with the text when it changes.</summary>
		[Serializable]
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		[SerializeField] protected Text m_TextComponent;
		[SerializeField] protected Graphic m_Placeholder;
		[SerializeField] private LineType m_LineType = LineType.SingleLine;
		[SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();
		[SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
		[SerializeField] protected string m_Text = string.Empty;

		[NonSerialized] private bool m_AllowInput;
		[NonSerialized] private bool m_ShouldActivateNextUpdate;
		[NonSerialized] private bool m_WasCanceled;
		[NonSerialized] private string m_OriginalText = "";
		[NonSerialized] private int m_CaretPosition;
		[NonSerialized] private int m_CaretSelectPosition;

		protected InputField()
		{
		}

		/// <summary>The text; a change (cut to the character limit) raises onValueChanged.</summary>
		public string text
		{
			get { return m_Text; }
			set
			{
				string newText = value ?? "";
				newText = newText.Replace("\0", string.Empty);
				if (m_LineType == LineType.SingleLine)
				{
					newText = newText.Replace("\n", "").Replace("\t", "");
				}

				if (m_Text == newText)
				{
					return;
				}

				m_Text = newText;
				m_CaretPosition = Mathf.Clamp(m_CaretPosition, 0, m_Text.Length);
				m_CaretSelectPosition = Mathf.Clamp(m_CaretSelectPosition, 0, m_Text.Length);
				m_OnValueChanged.Invoke(m_Text);
				UpdateLabel();
			}
		}

		public bool isFocused
		{
			get { return m_AllowInput; }
		}

		public Text textComponent
		{
			get { return m_TextComponent; }
			set
			{
				m_TextComponent = value;
				UpdateLabel();
			}
		}

		public SubmitEvent onEndEdit
		{
			get { return m_OnEndEdit; }
			set { m_OnEndEdit = value; }
		}

		public int caretPosition
		{
			get { return m_CaretSelectPosition; }
			set
			{
				selectionAnchorPosition = value;
				selectionFocusPosition = value;
			}
		}

		public int selectionAnchorPosition
		{
			get { return m_CaretPosition; }
			set { m_CaretPosition = Mathf.Clamp(value, 0, m_Text.Length); }
		}

		public int selectionFocusPosition
		{
			get { return m_CaretSelectPosition; }
			set { m_CaretSelectPosition = Mathf.Clamp(value, 0, m_Text.Length); }
		}

		/// <summary>Shows the text in the text component, and the placeholder while it is empty.</summary>
		private void UpdateLabel()
		{
			if (m_TextComponent != null)
			{
				m_TextComponent.text = m_Text;
			}

			if (m_Placeholder != null)
			{
				m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			UpdateLabel();
		}

		protected override void OnDisable()
		{
			DeactivateInputField();
			base.OnDisable();
		}

		/// <summary>Focuses the field on the next frame (if it is active and interactable).</summary>
		public void ActivateInputField()
		{
			if (!IsActive() || !IsInteractable())
			{
				return;
			}

			if (isFocused)
			{
				return;
			}

			m_ShouldActivateNextUpdate = true;
		}

		private void ActivateInputFieldInternal()
		{
			if (EventSystem.current == null)
			{
				return;
			}

			if (EventSystem.current.currentSelectedGameObject != gameObject)
			{
				EventSystem.current.SetSelectedGameObject(gameObject);
			}

			m_AllowInput = true;
			m_OriginalText = text;
			m_WasCanceled = false;
			m_CaretPosition = 0;
			m_CaretSelectPosition = m_Text.Length;
		}

		/// <summary>Ends the edit: a cancelled edit goes back to the text it started with; raises onEndEdit.</summary>
		public void DeactivateInputField()
		{
			if (!m_AllowInput)
			{
				return;
			}

			m_AllowInput = false;
			if (m_Placeholder != null)
			{
				m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
			}

			if (IsInteractable())
			{
				if (m_WasCanceled)
				{
					text = m_OriginalText;
				}

				m_CaretPosition = 0;
				m_CaretSelectPosition = 0;
				m_OnEndEdit.Invoke(m_Text);
			}
		}

		protected virtual void LateUpdate()
		{
			if (m_ShouldActivateNextUpdate)
			{
				m_ShouldActivateNextUpdate = false;
				if (!isFocused)
				{
					ActivateInputFieldInternal();
				}
			}
		}

		public override void OnSelect(BaseEventData eventData)
		{
			base.OnSelect(eventData);
			ActivateInputField();
		}

		public override void OnDeselect(BaseEventData eventData)
		{
			DeactivateInputField();
			base.OnDeselect(eventData);
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}

			ActivateInputField();
		}

		public virtual void OnSubmit(BaseEventData eventData)
		{
			if (!IsActive() || !IsInteractable())
			{
				return;
			}

			if (!isFocused)
			{
				m_ShouldActivateNextUpdate = true;
			}
		}

		/// <summary>
		/// While focused: what is typed replaces the selected text, Return (on a single line) ends
		/// the edit, Escape cancels it.
		/// </summary>
		public virtual void OnUpdateSelected(BaseEventData eventData)
		{
			if (!isFocused)
			{
				return;
			}

			if (Input.inputString.Length > 0)
			{
				Insert(Input.inputString);
			}

			bool finish = false;
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				m_WasCanceled = true;
				finish = true;
			}
			else if ((Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) && m_LineType != LineType.MultiLineNewline)
			{
				finish = true;
			}

			if (finish)
			{
				DeactivateInputField();
			}

			eventData.Use();
		}

		/// <summary>Puts <paramref name="typed"/> in place of the selected text, the caret after it.</summary>
		private void Insert(string typed)
		{
			int start = Mathf.Min(m_CaretPosition, m_CaretSelectPosition);
			int end = Mathf.Max(m_CaretPosition, m_CaretSelectPosition);
			text = m_Text.Substring(0, start) + typed + m_Text.Substring(end);
			caretPosition = start + typed.Length;
		}

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
		}

		public virtual void Rebuild(CanvasUpdate update)
		{
		}

		public virtual void LayoutComplete()
		{
		}

		public virtual void GraphicUpdateComplete()
		{
		}

		public virtual void CalculateLayoutInputHorizontal()
		{
		}

		public virtual void CalculateLayoutInputVertical()
		{
		}

		public virtual float minWidth
		{
			get { return 0f; }
		}

		public virtual float preferredWidth
		{
			get { return m_TextComponent == null ? 0f : m_TextComponent.preferredWidth; }
		}

		public virtual float flexibleWidth
		{
			get { return -1f; }
		}

		public virtual float minHeight
		{
			get { return 0f; }
		}

		public virtual float preferredHeight
		{
			get { return m_TextComponent == null ? 0f : m_TextComponent.preferredHeight; }
		}

		public virtual float flexibleHeight
		{
			get { return -1f; }
		}

		public virtual int layoutPriority
		{
			get { return 1; }
		}

		Transform ICanvasElement.transform
		{
			get { return transform; }
		}

		bool ICanvasElement.IsDestroyed()
		{
			return IsDestroyed();
		}
	}
}
