// Stand-in for InControl: a set of player actions, updated together once per frame while attached to the input manager.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace InControl
{
	/// <summary>
	/// The actions a subclass makes in its constructor, with the axes built from them. Attached to
	/// the input manager when made; updated once per frame while attached. One action at a time may
	/// listen for a new binding.
	/// </summary>
	public abstract class PlayerActionSet
	{
		private static List<Type> listenerTypes;

		private readonly List<PlayerAction> actions = new List<PlayerAction>();
		private readonly List<PlayerOneAxisAction> oneAxisActions = new List<PlayerOneAxisAction>();
		private readonly List<PlayerTwoAxisAction> twoAxisActions = new List<PlayerTwoAxisAction>();
		private readonly ReadOnlyCollection<PlayerAction> readOnlyActions;
		private List<BindingSourceListener> listeners;

		internal PlayerAction listenWithAction;

		protected PlayerActionSet()
		{
			Enabled = true;
			ListenOptions = new BindingListenOptions();
			readOnlyActions = actions.AsReadOnly();
			InputManager.AttachPlayerActionSet(this);
		}

		/// <summary>The actions, in the order they were made.</summary>
		public ReadOnlyCollection<PlayerAction> Actions
		{
			get { return readOnlyActions; }
		}

		/// <summary>While false, every action reads 0.</summary>
		public bool Enabled { get; set; }

		/// <summary>The device the device bindings read now: the active device.</summary>
		public InputDevice ActiveDevice
		{
			get { return InputManager.ActiveDevice; }
		}

		/// <summary>The listen options of actions that have none of their own.</summary>
		public BindingListenOptions ListenOptions { get; set; }

		protected PlayerAction CreatePlayerAction(string name)
		{
			return new PlayerAction(name, this);
		}

		protected PlayerOneAxisAction CreateOneAxisPlayerAction(PlayerAction negativeAction, PlayerAction positiveAction)
		{
			PlayerOneAxisAction action = new PlayerOneAxisAction(negativeAction, positiveAction);
			oneAxisActions.Add(action);
			return action;
		}

		protected PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negativeXAction, PlayerAction positiveXAction, PlayerAction negativeYAction, PlayerAction positiveYAction)
		{
			PlayerTwoAxisAction action = new PlayerTwoAxisAction(negativeXAction, positiveXAction, negativeYAction, positiveYAction);
			twoAxisActions.Add(action);
			return action;
		}

		/// <summary>Every action goes back to its default bindings.</summary>
		public void Reset()
		{
			foreach (PlayerAction action in actions)
			{
				action.ResetBindings();
			}
		}

		/// <summary>Forgets the state of every action and axis (nothing pressed, nothing changed).</summary>
		public void ClearInputState()
		{
			foreach (PlayerAction action in actions)
			{
				action.ClearInputState();
			}

			foreach (PlayerOneAxisAction action in oneAxisActions)
			{
				action.ClearInputState();
			}

			foreach (PlayerTwoAxisAction action in twoAxisActions)
			{
				action.ClearInputState();
			}
		}

		internal void AddPlayerAction(PlayerAction action)
		{
			actions.Add(action);
		}

		// ----- Listening -----

		internal void StartListening(PlayerAction action)
		{
			if (listeners == null)
			{
				listeners = new List<BindingSourceListener>();
				foreach (Type type in ListenerTypes())
				{
					listeners.Add((BindingSourceListener)Activator.CreateInstance(type, true));
				}
			}

			foreach (BindingSourceListener listener in listeners)
			{
				listener.Reset();
			}

			listenWithAction = action;
		}

		internal void StopListening()
		{
			listenWithAction = null;
		}

		private void ResetListeners()
		{
			foreach (BindingSourceListener listener in listeners)
			{
				listener.Reset();
			}
		}

		private void UpdateListening(InputDevice device)
		{
			PlayerAction action = listenWithAction;
			if (action == null)
			{
				return;
			}

			BindingListenOptions options = action.ListenOptions ?? ListenOptions ?? new BindingListenOptions();
			BindingSource binding = null;
			foreach (BindingSourceListener listener in listeners)
			{
				binding = listener.Listen(options, device);
				if (binding != null)
				{
					break;
				}
			}

			if (binding == null)
			{
				return;
			}

			if (options.OnBindingFound != null && !options.OnBindingFound(action, binding))
			{
				if (listenWithAction == action)
				{
					ResetListeners();
				}

				return;
			}

			if (listenWithAction != action)
			{
				return;
			}

			if (action.HasBinding(binding))
			{
				Reject(options, action, binding, BindingSourceRejectionType.DuplicateBindingOnAction);
				return;
			}

			if (!options.AllowDuplicateBindingsPerSet)
			{
				foreach (PlayerAction other in actions)
				{
					if (other == action || !other.HasBinding(binding))
					{
						continue;
					}

					if (!options.UnsetDuplicateBindingsOnSet)
					{
						Reject(options, action, binding, BindingSourceRejectionType.DuplicateBindingOnActionSet);
						return;
					}

					other.RemoveBinding(binding);
				}
			}

			StopListening();
			if (options.MaxAllowedBindings > 0)
			{
				while (action.Bindings.Count >= options.MaxAllowedBindings)
				{
					action.RemoveBinding(action.Bindings[0]);
				}
			}

			action.AddBinding(binding);
			if (options.OnBindingAdded != null)
			{
				options.OnBindingAdded(action, binding);
			}
		}

		private void Reject(BindingListenOptions options, PlayerAction action, BindingSource binding, BindingSourceRejectionType reason)
		{
			ResetListeners();
			if (options.OnBindingRejected != null)
			{
				options.OnBindingRejected(action, binding, reason);
			}
		}

		/// <summary>
		/// The listener kinds: pad controls, then every other listener that a loaded assembly
		/// declares (the keyboard's), then mouse buttons.
		/// </summary>
		private static List<Type> ListenerTypes()
		{
			if (listenerTypes != null)
			{
				return listenerTypes;
			}

			List<Type> found = new List<Type>();
			found.Add(typeof(DeviceBindingSourceListener));
			foreach (Type type in InputManager.LoadedTypes())
			{
				if (typeof(BindingSourceListener).IsAssignableFrom(type) && type.IsClass && !type.IsAbstract
					&& type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					&& type != typeof(DeviceBindingSourceListener) && type != typeof(MouseBindingSourceListener))
				{
					found.Add(type);
				}
			}

			found.Add(typeof(MouseBindingSourceListener));
			listenerTypes = found;
			return found;
		}

		// ----- Update -----

		internal void Update(ulong updateTick)
		{
			InputDevice device = ActiveDevice;
			if (listenWithAction != null)
			{
				UpdateListening(device);
			}

			foreach (PlayerAction action in actions)
			{
				action.Update(updateTick, device, Enabled);
			}

			foreach (PlayerOneAxisAction action in oneAxisActions)
			{
				action.Update(updateTick);
			}

			foreach (PlayerTwoAxisAction action in twoAxisActions)
			{
				action.Update(updateTick);
			}
		}
	}
}
