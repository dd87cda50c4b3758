// Part of the engine stand-in (UnityEngine.UI): a scroll view. The normalized positions are worked
// out from where the content's rectangle lies in the viewport's, and setting them (or scrolling)
// moves the content; a change updates the scrollbar and raises onValueChanged at once. There is no
// inertia or elastic motion: content that may not overshoot is clamped.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Moves a content rectangle inside a viewport.
	/// </summary>
	[SelectionBase]
	[ExecuteInEditMode]
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler, ICanvasElement, ILayoutElement, ILayoutGroup
	{
		/// <summary>How the content may move past its bounds.</summary>
		public enum MovementType
		{
			Unrestricted = 0,
			Elastic = 1,
			Clamped = 2
		}

		/// <summary>The event raised with the normalized position when the content moves.</summary>
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		[SerializeField] private RectTransform m_Content;
		[SerializeField] private bool m_Horizontal = true;
		[SerializeField] private bool m_Vertical = true;
		[SerializeField] private MovementType m_MovementType = MovementType.Elastic;
		[SerializeField] private float m_ScrollSensitivity = 1f;
		[SerializeField] private RectTransform m_Viewport;
		[SerializeField] private Scrollbar m_VerticalScrollbar;
		[SerializeField] private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

		[NonSerialized] private Vector2 m_Velocity;
		[NonSerialized] private bool m_Dragging;
		[NonSerialized] private bool m_Listening;
		[NonSerialized] private Vector2 m_LastPosition;

		protected ScrollRect()
		{
		}

		public RectTransform content
		{
			get { return m_Content; }
			set { m_Content = value; }
		}

		public bool horizontal
		{
			get { return m_Horizontal; }
			set { m_Horizontal = value; }
		}

		public bool vertical
		{
			get { return m_Vertical; }
			set { m_Vertical = value; }
		}

		public float scrollSensitivity
		{
			get { return m_ScrollSensitivity; }
			set { m_ScrollSensitivity = value; }
		}

		public RectTransform viewport
		{
			get { return m_Viewport; }
			set { m_Viewport = value; }
		}

		public Scrollbar verticalScrollbar
		{
			get { return m_VerticalScrollbar; }
			set
			{
				StopListening();
				m_VerticalScrollbar = value;
				StartListening();
			}
		}

		/// <summary>The viewport's rectangle (this object's if no viewport is set).</summary>
		protected RectTransform viewRect
		{
			get { return m_Viewport != null ? m_Viewport : (RectTransform)transform; }
		}

		public Vector2 normalizedPosition
		{
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set
			{
				SetNormalizedPosition(value.x, 0);
				SetNormalizedPosition(value.y, 1);
			}
		}

		public float horizontalNormalizedPosition
		{
			get { return GetNormalizedPosition(0); }
			set { SetNormalizedPosition(value, 0); }
		}

		public float verticalNormalizedPosition
		{
			get { return GetNormalizedPosition(1); }
			set { SetNormalizedPosition(value, 1); }
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			StartListening();
			m_LastPosition = content != null ? content.anchoredPosition : Vector2.zero;
		}

		protected override void OnDisable()
		{
			StopListening();
			m_Dragging = false;
			m_Velocity = Vector2.zero;
			base.OnDisable();
		}

		public override bool IsActive()
		{
			return base.IsActive() && m_Content != null;
		}

		// ----- Events -----

		/// <summary>The wheel moves the content by the scroll delta times the sensitivity.</summary>
		public virtual void OnScroll(PointerEventData data)
		{
			if (!IsActive())
			{
				return;
			}

			Vector2 delta = data.scrollDelta;
			delta.y *= -1f;
			if (vertical && !horizontal)
			{
				if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
				{
					delta.y = delta.x;
				}

				delta.x = 0f;
			}

			if (horizontal && !vertical)
			{
				if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x))
				{
					delta.x = delta.y;
				}

				delta.y = 0f;
			}

			Vector2 position = m_Content.anchoredPosition + delta * m_ScrollSensitivity;
			if (m_MovementType != MovementType.Unrestricted)
			{
				position += CalculateOffset(position - m_Content.anchoredPosition);
			}

			SetContentAnchoredPosition(position);
		}

		public virtual void OnInitializePotentialDrag(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}

			m_Velocity = Vector2.zero;
		}

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive())
			{
				return;
			}

			m_Dragging = true;
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left)
			{
				return;
			}

			m_Dragging = false;
		}

		/// <summary>A drag moves the content by the pointer's movement.</summary>
		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive())
			{
				return;
			}

			// The content moves by the pointer's delta in screen pixels, with no rubber band.
			// Unity instead maps the pointer into the viewport's local space, measured from where
			// the drag began, so the two differ on a scaled canvas.
			Vector2 position = m_Content.anchoredPosition + eventData.delta;
			if (m_MovementType != MovementType.Unrestricted)
			{
				position += CalculateOffset(position - m_Content.anchoredPosition);
			}

			SetContentAnchoredPosition(position);
		}

		/// <summary>Moves the content (on the axes that scroll) and reports the change.</summary>
		protected virtual void SetContentAnchoredPosition(Vector2 position)
		{
			if (!m_Horizontal)
			{
				position.x = m_Content.anchoredPosition.x;
			}

			if (!m_Vertical)
			{
				position.y = m_Content.anchoredPosition.y;
			}

			if (position != m_Content.anchoredPosition)
			{
				m_Content.anchoredPosition = position;
			}

			ContentMoved();
		}

		// ----- Positions -----

		/// <summary>A box in the viewport's plane.</summary>

		private struct Bounds2
		{
			internal Vector2 min;
			internal Vector2 max;

			internal Vector2 size
			{
				get { return max - min; }
			}
		}

		private Bounds2 ViewBounds()
		{
			Rect r = viewRect.rect;
			Bounds2 bounds = new Bounds2();
			bounds.min = r.min;
			bounds.max = r.max;
			return bounds;
		}

		/// <summary>The content's corners in the viewport's space, grown to the viewport's size around its pivot if smaller.</summary>
		private Bounds2 ContentBounds()
		{
			Bounds2 bounds = new Bounds2();
			if (m_Content == null)
			{
				return bounds;
			}

			Vector3[] corners = new Vector3[4];
			m_Content.GetWorldCorners(corners);
			Matrix4x4 toView = viewRect.worldToLocalMatrix;
			Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
			Vector2 max = new Vector2(float.MinValue, float.MinValue);
			for (int i = 0; i < 4; i++)
			{
				Vector3 p = toView.MultiplyPoint3x4(corners[i]);
				min = Vector2.Min(min, p);
				max = Vector2.Max(max, p);
			}

			Vector2 viewSize = ViewBounds().size;
			for (int axis = 0; axis < 2; axis++)
			{
				float missing = viewSize[axis] - (max[axis] - min[axis]);
				if (missing > 0f)
				{
					min[axis] -= missing * m_Content.pivot[axis];
					max[axis] += missing * (1f - m_Content.pivot[axis]);
				}
			}

			bounds.min = min;
			bounds.max = max;
			return bounds;
		}

		private float GetNormalizedPosition(int axis)
		{
			if (m_Content == null)
			{
				return 0f;
			}

			Bounds2 view = ViewBounds();
			Bounds2 contentBounds = ContentBounds();
			float hidden = contentBounds.size[axis] - view.size[axis];
			if (hidden <= 0f)
			{
				return view.min[axis] > contentBounds.min[axis] ? 1f : 0f;
			}

			return (view.min[axis] - contentBounds.min[axis]) / hidden;
		}

		/// <summary>Moves the content so that the axis' normalized position is <paramref name="value"/>.</summary>
		protected virtual void SetNormalizedPosition(float value, int axis)
		{
			if (m_Content == null)
			{
				return;
			}

			Bounds2 view = ViewBounds();
			Bounds2 contentBounds = ContentBounds();
			float hidden = contentBounds.size[axis] - view.size[axis];
			float wantedMin = view.min[axis] - value * hidden;
			Vector3 local = m_Content.localPosition;
			float newLocal = local[axis] + wantedMin - contentBounds.min[axis];
			if (Mathf.Abs(local[axis] - newLocal) > 0.01f)
			{
				local[axis] = newLocal;
				m_Content.localPosition = local;
				m_Velocity[axis] = 0f;
			}

			if (m_MovementType != MovementType.Unrestricted)
			{
				Vector2 offset = CalculateOffset(Vector2.zero);
				if (offset != Vector2.zero)
				{
					m_Content.anchoredPosition += offset;
				}
			}

			ContentMoved();
		}

		private void SetVerticalNormalizedPosition(float value)
		{
			SetNormalizedPosition(value, 1);
		}

		/// <summary>How far the content would have to move back to stay within the viewport after moving by <paramref name="delta"/>.</summary>
		private Vector2 CalculateOffset(Vector2 delta)
		{
			Vector2 offset = Vector2.zero;
			Bounds2 view = ViewBounds();
			Bounds2 contentBounds = ContentBounds();
			Vector2 min = contentBounds.min + delta;
			Vector2 max = contentBounds.max + delta;
			if (m_Horizontal)
			{
				if (min.x > view.min.x)
				{
					offset.x = view.min.x - min.x;
				}
				else if (max.x < view.max.x)
				{
					offset.x = view.max.x - max.x;
				}
			}

			if (m_Vertical)
			{
				if (max.y < view.max.y)
				{
					offset.y = view.max.y - max.y;
				}
				else if (min.y > view.min.y)
				{
					offset.y = view.min.y - min.y;
				}
			}

			return offset;
		}

		/// <summary>After the content moved: the scrollbar follows, and onValueChanged is raised if it did move.</summary>
		private void ContentMoved()
		{
			Bounds2 view = ViewBounds();
			Bounds2 contentBounds = ContentBounds();
			if (m_VerticalScrollbar != null)
			{
				m_VerticalScrollbar.size = contentBounds.size.y > 0f ? Mathf.Clamp01(view.size.y / contentBounds.size.y) : 1f;
				m_VerticalScrollbar.Set(verticalNormalizedPosition, false);
			}

			Vector2 position = m_Content.anchoredPosition;
			if (position != m_LastPosition)
			{
				m_LastPosition = position;
				m_OnValueChanged.Invoke(normalizedPosition);
			}
		}

		private void StartListening()
		{
			if (m_Listening || !isActiveAndEnabled)
			{
				return;
			}

			if (m_VerticalScrollbar != null)
			{
				m_VerticalScrollbar.onValueChanged.AddListener(SetVerticalNormalizedPosition);
			}

			m_Listening = true;
		}

		private void StopListening()
		{
			if (!m_Listening)
			{
				return;
			}

			if (m_VerticalScrollbar != null)
			{
				m_VerticalScrollbar.onValueChanged.RemoveListener(SetVerticalNormalizedPosition);
			}

			m_Listening = false;
		}

		// ----- Canvas and layout -----

		public virtual void Rebuild(CanvasUpdate executing)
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
			get { return -1f; }
		}

		public virtual float preferredWidth
		{
			get { return -1f; }
		}

		public virtual float flexibleWidth
		{
			get { return -1f; }
		}

		public virtual float minHeight
		{
			get { return -1f; }
		}

		public virtual float preferredHeight
		{
			get { return -1f; }
		}

		public virtual float flexibleHeight
		{
			get { return -1f; }
		}

		public virtual int layoutPriority
		{
			get { return -1; }
		}

		/// <summary>
		/// Unity resizes the viewport and shows or hides scrollbars in its layout passes, and
		/// refreshes bounds and scrollbars after layout. These bodies are empty here, so the
		/// scrollbar is updated only when the content is moved through this class.
		/// </summary>
		public virtual void SetLayoutHorizontal()
		{
		}

		public virtual void SetLayoutVertical()
		{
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
