// Stand-in for InControl: an action of a player action set, read from its bindings (keys, mouse, device controls).
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace InControl
{
	/// <summary>
	/// A named action. Each update its value is that of its binding with the largest value (keys and
	/// mouse read from the engine; device controls from its set's device, else the active device).
	/// Default bindings are what <see cref="ResetBindings"/> goes back to.
	/// </summary>
	public class PlayerAction : OneAxisInputControl
	{
		private readonly List<BindingSource> defaultBindings = new List<BindingSource>();
		private readonly List<BindingSource> bindings = new List<BindingSource>();
		private readonly ReadOnlyCollection<BindingSource> readOnlyBindings;

		public PlayerAction(string name, PlayerActionSet owner)
		{
			Name = name;
			Owner = owner;
			readOnlyBindings = bindings.AsReadOnly();
			if (owner != null)
			{
				owner.AddPlayerAction(this);
			}
		}

		public string Name { get; private set; }

		public PlayerActionSet Owner { get; private set; }

		/// <summary>Options for listening on this action; null means its set's options.</summary>
		public BindingListenOptions ListenOptions { get; set; }

		public ReadOnlyCollection<BindingSource> Bindings
		{
			get { return readOnlyBindings; }
		}

		/// <summary>Whether this action is listening for a new binding.</summary>
		public bool IsListeningForBinding
		{
			get { return Owner != null && Owner.listenWithAction == this; }
		}

		// ----- Bindings -----

		/// <summary>Binds the keys, held together, as a default binding.</summary>
		public void AddDefaultBinding(params Key[] keys)
		{
			AddDefaultBinding(new KeyBindingSource(keys));
		}

		public void AddDefaultBinding(Mouse control)
		{
			AddDefaultBinding(new MouseBindingSource(control));
		}

		public void AddDefaultBinding(InputControlType control)
		{
			AddDefaultBinding(new DeviceBindingSource(control));
		}

		/// <summary>Adds a default binding (also bound now); one the action has already is ignored.</summary>
		public void AddDefaultBinding(BindingSource binding)
		{
			if (binding == null || defaultBindings.Contains(binding))
			{
				return;
			}

			defaultBindings.Add(binding);
			AddBinding(binding);
		}

		/// <summary>Binds the action; false if the binding is null or the action has it already.</summary>
		public bool AddBinding(BindingSource binding)
		{
			if (binding == null || HasBinding(binding))
			{
				return false;
			}

			bindings.Add(binding);
			return true;
		}

		public bool HasBinding(BindingSource binding)
		{
			return binding != null && bindings.Contains(binding);
		}

		public bool RemoveBinding(BindingSource binding)
		{
			return binding != null && bindings.Remove(binding);
		}

		/// <summary>Goes back to the default bindings.</summary>
		public void ResetBindings()
		{
			bindings.Clear();
			bindings.AddRange(defaultBindings);
		}

		// ----- Listening -----

		/// <summary>The next key, control or mouse button the player gives becomes a binding (as the listen options allow).</summary>
		public void ListenForBinding()
		{
			if (Owner != null)
			{
				Owner.StartListening(this);
			}
		}

		public void StopListeningForBinding()
		{
			if (IsListeningForBinding)
			{
				Owner.StopListening();
			}
		}

		// ----- Update -----

		internal void Update(ulong updateTick, InputDevice device, bool enabled)
		{
			float value = 0f;
			if (enabled)
			{
				foreach (BindingSource binding in bindings)
				{
					float v = binding.GetValue(device);
					if ((v < 0f ? -v : v) > (value < 0f ? -value : value))
					{
						value = v;
					}
				}
			}

			Commit(value, updateTick);
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
