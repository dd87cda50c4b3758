// Part of the engine stand-in (UnityEngine.UI): a scrollbar. Its value and handle size stay within
// 0..1; a change raises onValueChanged; a move along its axis steps it.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// A selectable with a value from 0 to 1 and a handle size.
	/// </summary>
	public class Scrollbar : Selectable, IBeginDragHandler, IDragHandler, IInitializePotentialDragHandler, ICanvasElement
	{
		/// <summary>Which way the value grows.</summary>
		public enum Direction
		{
			LeftToRight = 0,
			RightToLeft = 1,
			BottomToTop = 2,
			TopToBottom = 3
		}

		/// <summary>The event raised with the new value when the scrollbar changes.</summary>
		[Serializable]
		public class ScrollEvent : UnityEvent<float>
		{
		}

		/// <summary>The axis the scrollbar runs along.</summary>

		private enum Axis
		{
			Horizontal = 0,
			Vertical = 1
		}

		[SerializeField] private Direction m_Direction = Direction.LeftToRight;
		[SerializeField] private float m_Value;
		[SerializeField] private float m_Size = 0.2f;
		[SerializeField] private ScrollEvent m_OnValueChanged = new ScrollEvent();

		protected Scrollbar()
		{
		}

		public Direction direction
		{
			get { return m_Direction; }
			set { m_Direction = value; }
		}

		public float value
		{
			get { return m_Value; }
			set { Set(value); }
		}

		public float size
		{
			get { return m_Size; }
			set { m_Size = Mathf.Clamp01(value); }
		}

		public ScrollEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		private float stepSize
		{
			get { return 0.1f; }
		}

		private Axis axis
		{
			get { return m_Direction == Direction.LeftToRight || m_Direction == Direction.RightToLeft ? Axis.Horizontal : Axis.Vertical; }
		}

		private bool reverseValue
		{
			get { return m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom; }
		}

		public virtual void Rebuild(CanvasUpdate executing)
		{
		}

		public virtual void LayoutComplete()
		{
		}

		public virtual void GraphicUpdateComplete()
		{
		}

		private void Set(float input)
		{
			Set(input, true);
		}

		/// <summary>Keeps the value within 0..1; raises onValueChanged if it changed and asked to.</summary>
		internal void Set(float input, bool sendCallback)
		{
			float currentValue = m_Value;
			m_Value = Mathf.Clamp01(input);
			if (currentValue == value)
			{
				return;
			}

			if (sendCallback)
			{
				m_OnValueChanged.Invoke(value);
			}
		}

		public virtual void OnBeginDrag(PointerEventData eventData)
		{
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
		}

		public virtual void OnInitializePotentialDrag(PointerEventData eventData)
		{
			eventData.useDragThreshold = false;
		}

		/// <summary>A move along the scrollbar's axis steps the value, unless a neighbour lies that way.</summary>
		public override void OnMove(AxisEventData eventData)
		{
			int step = ValueStep(eventData, axis == Axis.Horizontal, reverseValue);
			if (step == 0)
			{
				base.OnMove(eventData);
			}
			else
			{
				Set(value + step * stepSize);
			}
		}

		public override Selectable FindSelectableOnLeft()
		{
			if (navigation.mode == Navigation.Mode.Automatic && axis == Axis.Horizontal)
			{
				return null;
			}

			return base.FindSelectableOnLeft();
		}

		public override Selectable FindSelectableOnRight()
		{
			if (navigation.mode == Navigation.Mode.Automatic && axis == Axis.Horizontal)
			{
				return null;
			}

			return base.FindSelectableOnRight();
		}

		public override Selectable FindSelectableOnUp()
		{
			if (navigation.mode == Navigation.Mode.Automatic && axis == Axis.Vertical)
			{
				return null;
			}

			return base.FindSelectableOnUp();
		}

		public override Selectable FindSelectableOnDown()
		{
			if (navigation.mode == Navigation.Mode.Automatic && axis == Axis.Vertical)
			{
				return null;
			}

			return base.FindSelectableOnDown();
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
