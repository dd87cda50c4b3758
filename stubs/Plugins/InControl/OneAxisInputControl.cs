// Stand-in for InControl: the state of one control or action over frames (value, pressed, pressed this frame ...).
namespace InControl
{
	/// <summary>
	/// A value on one axis, updated once per InControl update: pressed while its size is above
	/// <see cref="StateThreshold"/>; <see cref="WasPressed"/> and <see cref="WasReleased"/> hold for
	/// the update in which the state changed.
	/// </summary>
	public class OneAxisInputControl
	{
		private float thisValue;
		private float lastValue;
		private bool thisState;
		private bool lastState;

		/// <summary>The size the value must exceed for the control to count as pressed.</summary>
		public float StateThreshold { get; set; }

		public float Value
		{
			get
			{
				InputManager.UpdateIfNeeded();
				return thisValue;
			}
		}

		public bool IsPressed
		{
			get
			{
				InputManager.UpdateIfNeeded();
				return thisState;
			}
		}

		public bool WasPressed
		{
			get
			{
				InputManager.UpdateIfNeeded();
				return thisState && !lastState;
			}
		}

		public bool WasReleased
		{
			get
			{
				InputManager.UpdateIfNeeded();
				return !thisState && lastState;
			}
		}

		/// <summary>Forgets the value and state (nothing pressed, nothing changed).</summary>
		public void ClearInputState()
		{
			thisValue = 0f;
			lastValue = 0f;
			thisState = false;
			lastState = false;
		}

		/// <summary>Takes the value of this update; answers whether it changed.</summary>
		internal bool Commit(float value, ulong updateTick)
		{
			lastValue = thisValue;
			lastState = thisState;
			thisValue = value;
			thisState = (value < 0f ? -value : value) > StateThreshold;
			return thisValue != lastValue || thisState != lastState;
		}

		/// <summary>The value and state without updating first (for InControl's own update).</summary>
		internal float RawValue
		{
			get { return thisValue; }
		}

		internal bool RawState
		{
			get { return thisState; }
		}
	}
}
