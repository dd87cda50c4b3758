// Part of the engine stand-in (UnityEngine): Animator, the component that plays an animator
// controller. Nothing is posed: it keeps its parameters and layer weights, a set trigger takes its
// layer along the controller's transition on it, and each layer's current
// state advances with game time (deltaTime / the state's length), so code that waits for a
// state to play out sees it do so. Play and CrossFade switch states by name; states and
// their lengths come from the controller the host made (a state it does not define lasts 1 second).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	/// <summary>When an animator advances.</summary>
	public enum AnimatorUpdateMode
	{
		Normal = 0,
		AnimatePhysics = 1,
		UnscaledTime = 2
	}

	/// <summary>
	/// Plays a controller: parameters, layers with weights, and per layer a current state (and the
	/// state it crossfades to) whose normalized time advances each frame.
	/// </summary>
	public class Animator : Behaviour
	{
		private static readonly uint[] crcTable = MakeCrcTable();

		private RuntimeAnimatorController m_Controller;
		private AnimatorUpdateMode m_UpdateMode;

		[NonSerialized] private bool fireEventsValue = true;
		[NonSerialized] private bool playing;
		[NonSerialized] private readonly List<AnimatorLayerPlayback> layers = new List<AnimatorLayerPlayback>();
		[NonSerialized] private readonly Dictionary<int, float> floats = new Dictionary<int, float>();
		[NonSerialized] private readonly Dictionary<int, int> ints = new Dictionary<int, int>();
		[NonSerialized] private readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
		[NonSerialized] private readonly Dictionary<StateMachineBehaviour, StateMachineBehaviour> behaviourInstances = new Dictionary<StateMachineBehaviour, StateMachineBehaviour>();

		// ----- Settings -----

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return m_Controller; }
			set
			{
				if (ReferenceEquals(m_Controller, value))
				{
					return;
				}

				m_Controller = value;
				Rebuild();
			}
		}

		/// <summary>Whether animation events are sent (kept only: the stand-in plays no clips).</summary>
		public bool fireEvents
		{
			get { return fireEventsValue; }
			set { fireEventsValue = value; }
		}

		public AnimatorUpdateMode updateMode
		{
			get { return m_UpdateMode; }
			set { m_UpdateMode = value; }
		}

		// ----- Parameters -----

		/// <summary>The engine's hash of a state, parameter or tag name (the CRC-32 of its text).</summary>
		public static int StringToHash(string name)
		{
			if (name == null)
			{
				return 0;
			}

			uint crc = 0xFFFFFFFFu;
			foreach (byte b in Encoding.UTF8.GetBytes(name))
			{
				crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			}

			return (int)(crc ^ 0xFFFFFFFFu);
		}

		public void SetFloat(string name, float value)
		{
			SetFloat(StringToHash(name), value);
		}

		public void SetFloat(int id, float value)
		{
			floats[id] = value;
		}

		public float GetFloat(string name)
		{
			float value;
			return floats.TryGetValue(StringToHash(name), out value) ? value : 0f;
		}

		public void SetBool(string name, bool value)
		{
			SetBool(StringToHash(name), value);
		}

		public void SetBool(int id, bool value)
		{
			bools[id] = value;
		}

		public bool GetBool(string name)
		{
			bool value;
			return bools.TryGetValue(StringToHash(name), out value) && value;
		}

		public void SetInteger(string name, int value)
		{
			SetInteger(StringToHash(name), value);
		}

		public void SetInteger(int id, int value)
		{
			ints[id] = value;
		}

		public int GetInteger(string name)
		{
			int value;
			return ints.TryGetValue(StringToHash(name), out value) ? value : 0;
		}

		/// <summary>Sets a trigger; with no transitions to consume it, it stays set until reset.</summary>
		public void SetTrigger(string name)
		{
			SetTrigger(StringToHash(name));
		}

		public void SetTrigger(int id)
		{
			bools[id] = true;
		}

		public void ResetTrigger(string name)
		{
			ResetTrigger(StringToHash(name));
		}

		public void ResetTrigger(int id)
		{
			bools[id] = false;
		}

		// ----- Layers -----

		public int layerCount
		{
			get { return Layers().Count; }
		}

		public float GetLayerWeight(int layerIndex)
		{
			AnimatorLayerPlayback layer = Layer(layerIndex, false);
			return layer == null ? 0f : layer.weight;
		}

		public void SetLayerWeight(int layerIndex, float weight)
		{
			AnimatorLayerPlayback layer = Layer(layerIndex, true);
			if (layer != null)
			{
				layer.weight = weight;
			}
		}

		// ----- States -----

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorLayerPlayback layer = Layer(layerIndex, false);
			return layer == null ? new AnimatorStateInfo() : AnimatorLayerPlayback.Info(layer.current, layer.currentTime);
		}

		/// <summary>
		/// Switches the layer (-1: the first layer that has the state) to the state at
		/// <paramref name="normalizedTime"/>; without a time, a state already playing goes on.
		/// </summary>
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			Play(StringToHash(stateName), stateName, layer, normalizedTime);
		}

		/// <summary>
		/// Crossfades to the state over <paramref name="normalizedTransitionDuration"/> of the current
		/// state's length.
		/// </summary>
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity)
		{
			CrossFade(StringToHash(stateName), stateName, normalizedTransitionDuration, layer, normalizedTimeOffset);
		}

		private void Play(int hash, string name, int layerIndex, float normalizedTime)
		{
			AnimatorControllerState state = Resolve(ref layerIndex, hash, name);
			if (state == null)
			{
				return;
			}

			AnimatorLayerPlayback layer = layers[layerIndex];
			if (float.IsNegativeInfinity(normalizedTime))
			{
				if (layer.current == state && layer.next == null)
				{
					return;
				}

				normalizedTime = 0f;
			}

			SwitchTo(layerIndex, layer, state, normalizedTime);
		}

		private void CrossFade(int hash, string name, float duration, int layerIndex, float normalizedOffset)
		{
			AnimatorControllerState state = Resolve(ref layerIndex, hash, name);
			if (state == null)
			{
				return;
			}

			AnimatorLayerPlayback layer = layers[layerIndex];
			if (float.IsNegativeInfinity(normalizedOffset))
			{
				if (layer.current == state && layer.next == null)
				{
					return;
				}

				normalizedOffset = 0f;
			}

			float seconds = layer.current == null ? 0f : duration * Length(layer.current);
			StartTransition(layerIndex, state, seconds, normalizedOffset);
		}

		// ----- The engine's side -----

		/// <summary>The layers, made from the controller (or one base layer) when first needed.</summary>
		private List<AnimatorLayerPlayback> Layers()
		{
			if (layers.Count == 0)
			{
				int count = m_Controller == null ? 0 : m_Controller.layers.Count;
				for (int i = 0; i < count; i++)
				{
					layers.Add(new AnimatorLayerPlayback(i, m_Controller.layers[i]));
				}

				if (layers.Count == 0)
				{
					layers.Add(new AnimatorLayerPlayback(0, null));
				}
			}

			return layers;
		}

		/// <summary>
		/// The layer at <paramref name="index"/>, or null. With no controller, layers that are set
		/// come into being (their weights and states are kept); a controller's layers are fixed.
		/// </summary>
		private AnimatorLayerPlayback Layer(int index, bool create)
		{
			List<AnimatorLayerPlayback> all = Layers();
			if (index < 0)
			{
				return null;
			}

			if (index >= all.Count && create && m_Controller == null)
			{
				while (all.Count <= index)
				{
					all.Add(new AnimatorLayerPlayback(all.Count, null));
				}
			}

			return index < all.Count ? all[index] : null;
		}

		/// <summary>Finds the state (and the layer, for -1) by hash; one the controller lacks is added with a length of 1 second.</summary>
		private AnimatorControllerState Resolve(ref int layerIndex, int hash, string name)
		{
			List<AnimatorLayerPlayback> all = Layers();
			if (layerIndex < 0)
			{
				for (int i = 0; i < all.Count; i++)
				{
					AnimatorControllerState found = all[i].Find(hash);
					if (found != null)
					{
						layerIndex = i;
						return found;
					}
				}

				layerIndex = 0;
			}

			AnimatorLayerPlayback layer = Layer(layerIndex, true);
			if (layer == null)
			{
				return null;
			}

			AnimatorControllerState state = layer.Find(hash);
			if (state == null)
			{
				if (name != null)
				{
					int dot = name.LastIndexOf('.');
					state = new AnimatorControllerState(layer.name, dot < 0 ? name : name.Substring(dot + 1), 1f);
				}
				else
				{
					state = new AnimatorControllerState(hash);
				}

				layer.extra.Add(state);
			}

			return state;
		}

		private static float Length(AnimatorControllerState state)
		{
			return state.length > 1e-4f ? state.length : 1e-4f;
		}

		private void SwitchTo(int layerIndex, AnimatorLayerPlayback layer, AnimatorControllerState state, float normalizedTime)
		{
			AnimatorControllerState old = layer.current;
			float oldTime = layer.currentTime;
			AnimatorControllerState oldNext = layer.next;
			float oldNextTime = layer.nextTime;
			layer.next = null;
			layer.current = state;
			layer.currentTime = normalizedTime;
			if (!playing)
			{
				return;
			}

			if (oldNext != null)
			{
				StateCall(StateCallback.Exit, oldNext, oldNextTime, layerIndex);
			}

			if (old != null)
			{
				StateCall(StateCallback.Exit, old, oldTime, layerIndex);
			}

			StateCall(StateCallback.Enter, state, normalizedTime, layerIndex);
		}

		private void StartTransition(int layerIndex, AnimatorControllerState state, float seconds, float normalizedOffset)
		{
			AnimatorLayerPlayback layer = layers[layerIndex];
			if (seconds <= 0f || layer.current == null)
			{
				SwitchTo(layerIndex, layer, state, normalizedOffset);
				return;
			}

			AnimatorControllerState interrupted = layer.next;
			float interruptedTime = layer.nextTime;
			layer.next = state;
			layer.nextTime = normalizedOffset;
			layer.transitionElapsed = 0f;
			layer.transitionDuration = seconds;
			if (!playing)
			{
				return;
			}

			if (interrupted != null)
			{
				StateCall(StateCallback.Exit, interrupted, interruptedTime, layerIndex);
			}

			StateCall(StateCallback.Enter, state, normalizedOffset, layerIndex);
		}

		/// <summary>Advances every layer by <paramref name="deltaTime"/> seconds.</summary>
		internal void Advance(float deltaTime)
		{
			if (!playing)
			{
				return;
			}

			float step = deltaTime;
			for (int i = 0; i < layers.Count; i++)
			{
				AnimatorLayerPlayback layer = layers[i];
				if (layer.data != null)
				{
					foreach (KeyValuePair<int, AnimatorControllerState> transition in layer.data.transitions)
					{
						bool set;
						if (bools.TryGetValue(transition.Key, out set) && set)
						{
							bools[transition.Key] = false;
							SwitchTo(i, layer, transition.Value, 0f);
						}
					}
				}

				if (layer.current == null)
				{
					continue;
				}

				layer.currentTime += step / Length(layer.current);
				StateCall(StateCallback.Update, layer.current, layer.currentTime, i);
				if (layer.next == null)
				{
					continue;
				}

				layer.nextTime += step / Length(layer.next);
				layer.transitionElapsed += Mathf.Abs(step);
				StateCall(StateCallback.Update, layer.next, layer.nextTime, i);
				if (layer.next != null && layer.transitionElapsed >= layer.transitionDuration)
				{
					AnimatorControllerState old = layer.current;
					float oldTime = layer.currentTime;
					layer.current = layer.next;
					layer.currentTime = layer.nextTime;
					layer.next = null;
					StateCall(StateCallback.Exit, old, oldTime, i);
				}
			}
		}

		/// <summary>Each layer enters its state machine and its state (the default one unless one was played).</summary>
		private void StartPlaying()
		{
			playing = true;
			List<AnimatorLayerPlayback> all = Layers();
			for (int i = 0; i < all.Count; i++)
			{
				AnimatorLayerPlayback layer = all[i];
				if (layer.data != null)
				{
					foreach (StateMachineBehaviour behaviour in layer.data.behaviours.ToArray())
					{
						try
						{
							Instance(behaviour).OnStateMachineEnter(this, layer.data.stateMachineHash);
						}
						catch (Exception e)
						{
							Debug.LogException(e);
						}
					}

					if (layer.current == null && layer.data.states.Count > 0)
					{
						layer.current = layer.data.states[0];
						layer.currentTime = 0f;
					}
				}

				if (layer.current != null)
				{
					StateCall(StateCallback.Enter, layer.current, layer.currentTime, i);
				}
			}
		}

		/// <summary>Drops the layers' states and the parameters: the engine starts an animator afresh when it is enabled again.</summary>
		private void Rebuild()
		{
			layers.Clear();
			floats.Clear();
			ints.Clear();
			bools.Clear();
			if (playing)
			{
				StartPlaying();
			}
		}

		private enum StateCallback
		{
			Enter,
			Update,
			Exit
		}

		private void StateCall(StateCallback callback, AnimatorControllerState state, float normalizedTime, int layerIndex)
		{
			if (state.behaviours.Count == 0)
			{
				return;
			}

			AnimatorStateInfo info = AnimatorLayerPlayback.Info(state, normalizedTime);
			foreach (StateMachineBehaviour behaviour in state.behaviours.ToArray())
			{
				try
				{
					StateMachineBehaviour target = Instance(behaviour);
					if (callback == StateCallback.Enter)
					{
						target.OnStateEnter(this, info, layerIndex);
					}
					else if (callback == StateCallback.Update)
					{
						target.OnStateUpdate(this, info, layerIndex);
					}
					else
					{
						target.OnStateExit(this, info, layerIndex);
					}
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		/// <summary>This animator's copy of a behaviour (the shared one if it is [SharedBetweenAnimators]).</summary>
		private StateMachineBehaviour Instance(StateMachineBehaviour behaviour)
		{
			if (behaviour.GetType().IsDefined(typeof(SharedBetweenAnimatorsAttribute), true))
			{
				return behaviour;
			}

			StateMachineBehaviour copy;
			if (!behaviourInstances.TryGetValue(behaviour, out copy))
			{
				copy = Instantiate(behaviour);
				behaviourInstances[behaviour] = copy;
			}

			return copy;
		}

		internal override void OnEngineEnable()
		{
			AnimatorLoop.Add(this);
			StartPlaying();
		}

		internal override void OnEngineDisable()
		{
			AnimatorLoop.Remove(this);
			playing = false;
			Rebuild();
		}

		private static uint[] MakeCrcTable()
		{
			uint[] table = new uint[256];
			for (uint n = 0; n < 256; n++)
			{
				uint c = n;
				for (int k = 0; k < 8; k++)
				{
					c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
				}

				table[n] = c;
			}

			return table;
		}
	}
}
