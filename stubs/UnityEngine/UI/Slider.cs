// Part of the engine stand-in (UnityEngine.UI): a slider. Its value stays within min and max;
// a change raises onValueChanged; a move along its axis steps the value
// when there is no neighbour that way.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// A selectable with a value between a minimum and a maximum.
	/// </summary>
	public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler, ICanvasElement
	{
		/// <summary>Which way the value grows.</summary>
		public enum Direction
		{
			LeftToRight = 0,
			RightToLeft = 1,
			BottomToTop = 2,
			TopToBottom = 3
		}

		/// <summary>The event raised with the new value when the slider changes.</summary>
		[Serializable]
		public class SliderEvent : UnityEvent<float>
		{
		}

		/// <summary>The axis the slider runs along.</summary>

		private enum Axis
		{
			Horizontal = 0,
			Vertical = 1
		}

		[SerializeField] private Direction m_Direction = Direction.LeftToRight;
		[SerializeField] private float m_MinValue;
		[SerializeField] private float m_MaxValue = 1f;
		[SerializeField] protected float m_Value;
		[SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

		protected Slider()
		{
		}

		public float minValue
		{
			get { return m_MinValue; }
			set
			{
				if (m_MinValue == value)
				{
					return;
				}

				m_MinValue = value;
				Set(m_Value);
			}
		}

		public float maxValue
		{
			get { return m_MaxValue; }
			set
			{
				if (m_MaxValue == value)
				{
					return;
				}

				m_MaxValue = value;
				Set(m_Value);
			}
		}

		public virtual float value
		{
			get { return m_Value; }
			set { Set(value); }
		}

		public SliderEvent onValueChanged
		{
			get { return m_OnValueChanged; }
			set { m_OnValueChanged = value; }
		}

		private float stepSize
		{
			get { return (maxValue - minValue) * 0.1f; }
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

		protected override void OnEnable()
		{
			base.OnEnable();
			Set(m_Value, false);
		}

		private float ClampValue(float input)
		{
			return Mathf.Clamp(input, minValue, maxValue);
		}

		protected virtual void Set(float input)
		{
			Set(input, true);
		}

		/// <summary>Clamps and keeps the value; raises onValueChanged if it changed and asked to.</summary>
		protected virtual void Set(float input, bool sendCallback)
		{
			float newValue = ClampValue(input);
			if (m_Value == newValue)
			{
				return;
			}

			m_Value = newValue;
			if (sendCallback)
			{
				m_OnValueChanged.Invoke(newValue);
			}
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
		}

		public virtual void OnInitializePotentialDrag(PointerEventData eventData)
		{
			eventData.useDragThreshold = false;
		}

		/// <summary>A move along the slider's axis steps the value, unless a neighbour lies that way.</summary>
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
