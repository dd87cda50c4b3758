// Part of the engine stand-in (UnityEngine.UI): the base of the UI's interactive elements. It keeps
// its state (normal, highlighted, pressed, disabled) from pointer and selection events, tints or
// swaps its target graphic to match, and passes the selection to a neighbour on a navigation move
// (the explicit one, or the nearest enabled selectable in that direction).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Base of the UI elements that can be selected and interacted with.
	/// </summary>
	[SelectionBase]
	[ExecuteInEditMode]
	public class Selectable : UIBehaviour, IMoveHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
	{
		/// <summary>How the element shows its state.</summary>
		public enum Transition
		{
			None = 0,
			ColorTint = 1,
			SpriteSwap = 2,
			Animation = 3
		}

		/// <summary>The state the element shows.</summary>
		protected enum SelectionState
		{
			Normal = 0,
			Highlighted = 1,
			Pressed = 2,
			Disabled = 3
		}

		[NonSerialized] private static readonly List<Selectable> s_List = new List<Selectable>();

		[SerializeField] private Navigation m_Navigation = Navigation.defaultNavigation;
		[SerializeField] private Transition m_Transition = Transition.ColorTint;
		[SerializeField] private ColorBlock m_Colors = ColorBlock.defaultColorBlock;
		[SerializeField] private SpriteState m_SpriteState;
		[SerializeField] private bool m_Interactable = true;
		[SerializeField] private Graphic m_TargetGraphic;

		[NonSerialized] private SelectionState m_CurrentSelectionState;
		[NonSerialized] private bool m_IsPointerInside;
		[NonSerialized] private bool m_IsPointerDown;
		[NonSerialized] private bool m_HasSelection;

		protected Selectable()
		{
		}

		/// <summary>Every enabled selectable.</summary>
		public static List<Selectable> allSelectables
		{
			get { return s_List; }
		}

		public Navigation navigation
		{
			get { return m_Navigation; }
			set { m_Navigation = value; }
		}

		public Transition transition
		{
			get { return m_Transition; }
			set
			{
				m_Transition = value;
				OnSetProperty();
			}
		}

		public ColorBlock colors
		{
			get { return m_Colors; }
			set
			{
				m_Colors = value;
				OnSetProperty();
			}
		}

		public Graphic targetGraphic
		{
			get { return m_TargetGraphic; }
			set
			{
				m_TargetGraphic = value;
				OnSetProperty();
			}
		}

		/// <summary>
		/// Whether the element takes input. Turning it off while it is selected clears the
		/// selection.
		/// </summary>
		public bool interactable
		{
			get { return m_Interactable; }
			set
			{
				if (m_Interactable == value)
				{
					return;
				}

				m_Interactable = value;
				if (!m_Interactable && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
				{
					EventSystem.current.SetSelectedGameObject(null);
				}

				if (m_Interactable)
				{
					UpdateSelectionState(null);
				}

				OnSetProperty();
			}
		}

		/// <summary>The target graphic as an image (for sprite swaps).</summary>
		public Image image
		{
			get { return m_TargetGraphic as Image; }
			set { m_TargetGraphic = value; }
		}

		protected SelectionState currentSelectionState
		{
			get { return m_CurrentSelectionState; }
		}

		private bool isPointerInside
		{
			get { return m_IsPointerInside; }
			set { m_IsPointerInside = value; }
		}

		private bool isPointerDown
		{
			get { return m_IsPointerDown; }
			set { m_IsPointerDown = value; }
		}

		private bool hasSelection
		{
			get { return m_HasSelection; }
			set { m_HasSelection = value; }
		}

		/// <summary>
		/// Whether the element takes input: it is interactable and no canvas group above it (up to
		/// one that ignores its parents) is not.
		/// </summary>
		public virtual bool IsInteractable()
		{
			return m_Interactable && GroupsAllowInteraction();
		}

		private bool GroupsAllowInteraction()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
				{
					if (!group.enabled)
					{
						continue;
					}

					if (!group.interactable)
					{
						return false;
					}

					if (group.ignoreParentGroups)
					{
						return true;
					}
				}
			}

			return true;
		}

		protected override void Awake()
		{
			if (m_TargetGraphic == null)
			{
				m_TargetGraphic = GetComponent<Graphic>();
			}
		}

		protected override void OnCanvasGroupChanged()
		{
			OnSetProperty();
		}

		protected override void OnDidApplyAnimationProperties()
		{
			OnSetProperty();
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			s_List.Add(this);
			SelectionState state = SelectionState.Normal;
			if (hasSelection)
			{
				state = SelectionState.Highlighted;
			}

			m_CurrentSelectionState = state;
			InternalEvaluateAndTransitionToSelectionState(true);
		}

		protected override void OnDisable()
		{
			s_List.Remove(this);
			InstantClearState();
			base.OnDisable();
		}

		private void OnSetProperty()
		{
			InternalEvaluateAndTransitionToSelectionState(false);
		}

		/// <summary>Forgets pointer and selection state and shows the normal state at once.</summary>
		protected virtual void InstantClearState()
		{
			isPointerInside = false;
			isPointerDown = false;
			hasSelection = false;
			switch (m_Transition)
			{
				case Transition.ColorTint:
					StartColorTween(Color.white, true);
					break;
				case Transition.SpriteSwap:
					DoSpriteSwap(null);
					break;
			}
		}

		/// <summary>Shows the state: tints the target graphic or swaps its sprite.</summary>
		protected virtual void DoStateTransition(SelectionState state, bool instant)
		{
			Color tintColor;
			Sprite transitionSprite;
			switch (state)
			{
				case SelectionState.Highlighted:
					tintColor = m_Colors.highlightedColor;
					transitionSprite = m_SpriteState.highlightedSprite;
					break;
				case SelectionState.Pressed:
					tintColor = m_Colors.pressedColor;
					transitionSprite = m_SpriteState.pressedSprite;
					break;
				case SelectionState.Disabled:
					tintColor = m_Colors.disabledColor;
					transitionSprite = m_SpriteState.disabledSprite;
					break;
				default:
					tintColor = m_Colors.normalColor;
					transitionSprite = null;
					break;
			}

			if (!gameObject.activeInHierarchy)
			{
				return;
			}

			switch (m_Transition)
			{
				case Transition.ColorTint:
					StartColorTween(tintColor * m_Colors.colorMultiplier, instant);
					break;
				case Transition.SpriteSwap:
					DoSpriteSwap(transitionSprite);
					break;
			}
		}

		private void StartColorTween(Color targetColor, bool instant)
		{
			if (m_TargetGraphic == null)
			{
				return;
			}

			m_TargetGraphic.CrossFadeColor(targetColor, instant ? 0f : m_Colors.fadeDuration, true, true);
		}

		private void DoSpriteSwap(Sprite newSprite)
		{
			if (image == null)
			{
				return;
			}

			image.overrideSprite = newSprite;
		}

		// ----- Navigation -----

		/// <summary>
		/// The nearest interactable selectable (with navigation) in the world direction: the one
		/// with the best alignment for its distance, measured from this element's edge.
		/// </summary>
		public Selectable FindSelectable(Vector3 dir)
		{
			dir = dir.normalized;
			Vector3 localDir = Quaternion.Inverse(transform.rotation) * dir;
			Vector3 from = transform.TransformPoint(PointOnRectEdge(transform as RectTransform, localDir));
			float bestScore = float.NegativeInfinity;
			Selectable best = null;
			foreach (Selectable candidate in s_List.ToArray())
			{
				if (candidate == this || candidate == null)
				{
					continue;
				}

				if (!candidate.IsInteractable() || candidate.navigation.mode == Navigation.Mode.None)
				{
					continue;
				}

				RectTransform candidateRect = candidate.transform as RectTransform;
				Vector3 center = candidateRect != null ? (Vector3)candidateRect.rect.center : Vector3.zero;
				Vector3 toCandidate = candidate.transform.TransformPoint(center) - from;
				float along = Vector3.Dot(dir, toCandidate);
				if (along <= 0f)
				{
					continue;
				}

				float score = along / toCandidate.sqrMagnitude;
				if (score > bestScore)
				{
					bestScore = score;
					best = candidate;
				}
			}

			return best;
		}

		/// <summary>The point on the rectangle's edge in the local direction (the pivot if there is no rectangle).</summary>
		private static Vector3 PointOnRectEdge(RectTransform rect, Vector2 dir)
		{
			if (rect == null)
			{
				return Vector3.zero;
			}

			if (dir != Vector2.zero)
			{
				dir /= Mathf.Max(Mathf.Abs(dir.x), Mathf.Abs(dir.y));
			}

			Rect r = rect.rect;
			Vector2 unit = new Vector2(dir.x * 0.5f + 0.5f, dir.y * 0.5f + 0.5f);
			return r.min + Vector2.Scale(r.size, unit);
		}

		public virtual Selectable FindSelectableOnLeft()
		{
			if (m_Navigation.mode == Navigation.Mode.Explicit)
			{
				return m_Navigation.selectOnLeft;
			}

			if ((m_Navigation.mode & Navigation.Mode.Horizontal) != 0)
			{
				return FindSelectable(transform.rotation * Vector3.left);
			}

			return null;
		}

		public virtual Selectable FindSelectableOnRight()
		{
			if (m_Navigation.mode == Navigation.Mode.Explicit)
			{
				return m_Navigation.selectOnRight;
			}

			if ((m_Navigation.mode & Navigation.Mode.Horizontal) != 0)
			{
				return FindSelectable(transform.rotation * Vector3.right);
			}

			return null;
		}

		public virtual Selectable FindSelectableOnUp()
		{
			if (m_Navigation.mode == Navigation.Mode.Explicit)
			{
				return m_Navigation.selectOnUp;
			}

			if ((m_Navigation.mode & Navigation.Mode.Vertical) != 0)
			{
				return FindSelectable(transform.rotation * Vector3.up);
			}

			return null;
		}

		public virtual Selectable FindSelectableOnDown()
		{
			if (m_Navigation.mode == Navigation.Mode.Explicit)
			{
				return m_Navigation.selectOnDown;
			}

			if ((m_Navigation.mode & Navigation.Mode.Vertical) != 0)
			{
				return FindSelectable(transform.rotation * Vector3.down);
			}

			return null;
		}

		private void Navigate(AxisEventData eventData, Selectable sel)
		{
			if (sel != null && sel.IsActive())
			{
				eventData.selectedObject = sel.gameObject;
			}
		}

		/// <summary>A navigation move selects the neighbour in its direction.</summary>
		public virtual void OnMove(AxisEventData eventData)
		{
			switch (eventData.moveDir)
			{
				case MoveDirection.Right:
					Navigate(eventData, FindSelectableOnRight());
					break;
				case MoveDirection.Up:
					Navigate(eventData, FindSelectableOnUp());
					break;
				case MoveDirection.Left:
					Navigate(eventData, FindSelectableOnLeft());
					break;
				case MoveDirection.Down:
					Navigate(eventData, FindSelectableOnDown());
					break;
			}
		}

		/// <summary>
		/// For a control with a value along one axis (the slider, the scrollbar): +1 where a move steps the value
		/// up, -1 where it steps it down, 0 where the move goes on to a neighbour (or the control is off).
		/// </summary>
		internal int ValueStep(AxisEventData eventData, bool horizontal, bool reverseValue)
		{
			if (!IsActive() || !IsInteractable())
			{
				return 0;
			}

			int step = 0;
			switch (eventData.moveDir)
			{
				case MoveDirection.Left:
					step = horizontal && FindSelectableOnLeft() == null ? -1 : 0;
					break;
				case MoveDirection.Right:
					step = horizontal && FindSelectableOnRight() == null ? 1 : 0;
					break;
				case MoveDirection.Up:
					step = !horizontal && FindSelectableOnUp() == null ? 1 : 0;
					break;
				case MoveDirection.Down:
					step = !horizontal && FindSelectableOnDown() == null ? -1 : 0;
					break;
			}

			return reverseValue ? -step : step;
		}

		// ----- State -----

		protected bool IsHighlighted(BaseEventData eventData)
		{
			if (!IsActive())
			{
				return false;
			}

			if (IsPressed())
			{
				return false;
			}

			bool selected = hasSelection;
			PointerEventData pointer = eventData as PointerEventData;
			if (pointer != null)
			{
				selected |= (isPointerDown && !isPointerInside && pointer.pointerPress == gameObject)
					|| (!isPointerDown && isPointerInside && pointer.pointerPress == gameObject)
					|| (!isPointerDown && isPointerInside && pointer.pointerPress == null);
			}
			else
			{
				selected |= isPointerInside;
			}

			return selected;
		}

		protected bool IsPressed()
		{
			return IsActive() && isPointerInside && isPointerDown;
		}

		/// <summary>Works out the state from pointer and selection (not from interactivity).</summary>
		protected void UpdateSelectionState(BaseEventData eventData)
		{
			if (IsPressed())
			{
				m_CurrentSelectionState = SelectionState.Pressed;
				return;
			}

			if (IsHighlighted(eventData))
			{
				m_CurrentSelectionState = SelectionState.Highlighted;
				return;
			}

			m_CurrentSelectionState = SelectionState.Normal;
		}

		private void EvaluateAndTransitionToSelectionState(BaseEventData eventData)
		{
			if (!IsActive())
			{
				return;
			}

			UpdateSelectionState(eventData);
			InternalEvaluateAndTransitionToSelectionState(false);
		}

		private void InternalEvaluateAndTransitionToSelectionState(bool instant)
		{
			SelectionState state = m_CurrentSelectionState;
			if (IsActive() && !IsInteractable())
			{
				state = SelectionState.Disabled;
			}

			DoStateTransition(state, instant);
		}

		// ----- Events -----

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}

			if (IsInteractable() && navigation.mode != Navigation.Mode.None && EventSystem.current != null)
			{
				EventSystem.current.SetSelectedGameObject(gameObject, eventData);
			}

			isPointerDown = true;
			EvaluateAndTransitionToSelectionState(eventData);
		}

		public virtual void OnPointerUp(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}

			isPointerDown = false;
			EvaluateAndTransitionToSelectionState(eventData);
		}

		public virtual void OnPointerEnter(PointerEventData eventData)
		{
			isPointerInside = true;
			EvaluateAndTransitionToSelectionState(eventData);
		}

		public virtual void OnPointerExit(PointerEventData eventData)
		{
			isPointerInside = false;
			EvaluateAndTransitionToSelectionState(eventData);
		}

		public virtual void OnSelect(BaseEventData eventData)
		{
			hasSelection = true;
			EvaluateAndTransitionToSelectionState(eventData);
		}

		public virtual void OnDeselect(BaseEventData eventData)
		{
			hasSelection = false;
			EvaluateAndTransitionToSelectionState(eventData);
		}

		/// <summary>Makes this the event system's selected object (unless a selection is under way).</summary>
		public virtual void Select()
		{
			if (EventSystem.current == null || EventSystem.current.alreadySelecting)
			{
				return;
			}

			EventSystem.current.SetSelectedGameObject(gameObject);
		}

		/// <summary>Forgets every selectable (a fresh engine).</summary>
		internal static void ForgetAll()
		{
			s_List.Clear();
		}
	}
}
