// Stand-in for InControl: a binding to a key combination, read from the engine's keyboard.
namespace InControl
{
	/// <summary>
	/// A binding to a combination of keys: 1 while every key of it is held, else 0.
	/// </summary>
	public class KeyBindingSource : BindingSource
	{
		public KeyBindingSource(KeyCombo keyCombo)
		{
			Control = keyCombo;
		}

		public KeyBindingSource(params Key[] keys)
		{
			Control = new KeyCombo(keys);
		}

		public KeyCombo Control { get; protected set; }

		public override string Name
		{
			get { return Control.ToString(); }
		}

		public override string DeviceName
		{
			get { return "Keyboard"; }
		}

		public override BindingSourceType BindingSourceType
		{
			get { return BindingSourceType.KeyBindingSource; }
		}

		public override float GetValue(InputDevice inputDevice)
		{
			return Control.IsPressed ? 1f : 0f;
		}

		public override bool Equals(BindingSource other)
		{
			KeyBindingSource key = other as KeyBindingSource;
			return !ReferenceEquals(key, null) && key.Control == Control;
		}

		public override int GetHashCode()
		{
			return Control.GetHashCode();
		}
	}
}
