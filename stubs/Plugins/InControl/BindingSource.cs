// Stand-in for InControl: a binding of an action (a key combination, a device control, a mouse control).
using System;

namespace InControl
{
	/// <summary>
	/// What an action reads: its value for a device, its name, its kind. Two bindings are equal
	/// when they are of the same kind and read the same control.
	/// </summary>
	public abstract class BindingSource : InputControlSource, IEquatable<BindingSource>
	{
		/// <summary>The binding's display name ("Space", "Left Mouse Button" ...).</summary>
		public abstract string Name { get; }

		/// <summary>The name of the kind of device it reads ("Keyboard", "Mouse", a pad's name).</summary>
		public abstract string DeviceName { get; }

		public abstract BindingSourceType BindingSourceType { get; }

		public abstract float GetValue(InputDevice inputDevice);

		public virtual bool GetState(InputDevice inputDevice)
		{
			float value = GetValue(inputDevice);
			return value > 0f || value < 0f;
		}

		public abstract bool Equals(BindingSource other);

		public override bool Equals(object obj)
		{
			return Equals(obj as BindingSource);
		}

		public override int GetHashCode()
		{
			return BindingSourceType.GetHashCode();
		}

		public static bool operator ==(BindingSource a, BindingSource b)
		{
			if (ReferenceEquals(a, b))
			{
				return true;
			}

			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
			{
				return false;
			}

			return a.Equals(b);
		}

		public static bool operator !=(BindingSource a, BindingSource b)
		{
			return !(a == b);
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
