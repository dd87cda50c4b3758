// Stand-in for InControl: one control of a device (a button, a trigger, one direction of a stick).
namespace InControl
{
	/// <summary>
	/// One control of a device, named by its <see cref="Handle"/> and standing for
	/// <see cref="Target"/>. Its device sets its value each update.
	/// </summary>
	public class InputControl : OneAxisInputControl
	{
		/// <summary>The control a device answers with for a control it does not have: never pressed.</summary>
		public static readonly InputControl Null = new InputControl("None", InputControlType.None);

		private float nextValue;

		internal InputControl(string handle, InputControlType target)
		{
			Handle = handle;
			Target = target;
		}

		/// <summary>The control's name on its device ("A", "Cross", "Space" ...).</summary>
		internal string Handle { get; private set; }

		internal InputControlType Target { get; private set; }

		/// <summary>Sets the value for this update (the larger in size wins within one update).</summary>
		internal void UpdateWithValue(float value, ulong updateTick, float deltaTime)
		{
			if ((value < 0f ? -value : value) > (nextValue < 0f ? -nextValue : nextValue))
			{
				nextValue = value;
			}
		}

		internal void PrepareForUpdate()
		{
			nextValue = 0f;
		}

		internal bool CommitNext(ulong updateTick)
		{
			if (ReferenceEquals(this, Null))
			{
				return false;
			}

			return Commit(nextValue, updateTick);
		}

		public override string ToString()
		{
			return Handle;
		}
	}
}
