// Part of the engine stand-in (UnityEngine.EventSystems): the data of a pointer (mouse or touch)
// event.

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// The data of a pointer event: where it is, what it pressed, dragged and hovers, the wheel.
	/// </summary>
	public class PointerEventData : BaseEventData
	{
		/// <summary>The mouse button of the event.</summary>
		public enum InputButton
		{
			Left = 0,
			Right = 1,
			Middle = 2
		}

		private GameObject m_PointerPress;

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
			eligibleForClick = false;
			position = Vector2.zero;
			delta = Vector2.zero;
			scrollDelta = Vector2.zero;
			useDragThreshold = true;
			button = InputButton.Left;
		}

		public GameObject pointerEnter { get; set; }

		public GameObject lastPress { get; private set; }

		public GameObject pointerDrag { get; set; }

		public bool eligibleForClick { get; set; }

		public Vector2 position { get; set; }

		public Vector2 delta { get; set; }

		public Vector2 scrollDelta { get; set; }

		public bool useDragThreshold { get; set; }

		public InputButton button { get; set; }

		public GameObject pointerPress
		{
			get { return m_PointerPress; }
			set
			{
				if (m_PointerPress == value)
				{
					return;
				}

				lastPress = m_PointerPress;
				m_PointerPress = value;
			}
		}

		public override string ToString()
		{
			return "<b>Position</b>: " + position + "\n<b>delta</b>: " + delta + "\n<b>eligibleForClick</b>: " + eligibleForClick
				+ "\n<b>pointerEnter</b>: " + pointerEnter + "\n<b>pointerPress</b>: " + pointerPress
				+ "\n<b>pointerDrag</b>: " + pointerDrag + "\n<b>Use Drag Threshold</b>: " + useDragThreshold;
		}
	}
}
