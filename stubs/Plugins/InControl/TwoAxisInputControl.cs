// Stand-in for InControl: the state of a two-axis control (a stick, a movement action) over frames.
using UnityEngine;

namespace InControl
{
	/// <summary>
	/// A value on two axes, with its four directions as one-axis controls. Pressed while any
	/// direction is above <see cref="StateThreshold"/>.
	/// </summary>
	public class TwoAxisInputControl
	{
		private float stateThreshold;
		private Vector2 thisValue;
		private Vector2 lastValue;
		private bool thisState;
		private bool lastState;

		public TwoAxisInputControl()
		{
			Left = new OneAxisInputControl();
			Right = new OneAxisInputControl();
			Up = new OneAxisInputControl();
			Down = new OneAxisInputControl();
		}

		internal OneAxisInputControl Left { get; private set; }

		internal OneAxisInputControl Right { get; private set; }

		internal OneAxisInputControl Up { get; private set; }

		internal OneAxisInputControl Down { get; private set; }

		/// <summary>The size a direction must exceed to count as pressed.</summary>
		public float StateThreshold
		{
			get
			{
				return stateThreshold;
			}

			set
			{
				stateThreshold = value;
				Left.StateThreshold = value;
				Right.StateThreshold = value;
				Up.StateThreshold = value;
				Down.StateThreshold = value;
			}
		}

		public float X
		{
			get { return Value.x; }
		}

		public float Y
		{
			get { return Value.y; }
		}

		public Vector2 Value
		{
			get
			{
				InputManager.UpdateIfNeeded();
				return thisValue;
			}
		}

		public void ClearInputState()
		{
			thisValue = Vector2.zero;
			lastValue = Vector2.zero;
			thisState = false;
			lastState = false;
			Left.ClearInputState();
			Right.ClearInputState();
			Up.ClearInputState();
			Down.ClearInputState();
		}

		/// <summary>Takes the axes of this update; answers whether they changed.</summary>
		internal bool Commit(float x, float y, ulong updateTick)
		{
			lastValue = thisValue;
			lastState = thisState;
			thisValue = new Vector2(x, y);
			Left.Commit(Mathf.Max(0f, -x), updateTick);
			Right.Commit(Mathf.Max(0f, x), updateTick);
			Down.Commit(Mathf.Max(0f, -y), updateTick);
			Up.Commit(Mathf.Max(0f, y), updateTick);
			thisState = Left.RawState || Right.RawState || Up.RawState || Down.RawState;
			return thisValue != lastValue || thisState != lastState;
		}

		public static implicit operator Vector2(TwoAxisInputControl control)
		{
			return control == null ? Vector2.zero : control.Value;
		}
	}
}
