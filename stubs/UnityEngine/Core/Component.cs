// Part of the engine stand-in (UnityEngine): components, behaviours that can be enabled, and the
// scripts (MonoBehaviour) with their coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Base of everything attached to a game object.
	/// </summary>
	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner == null ? null : owner.transform; }
		}

		public override string name
		{
			get { return owner == null ? base.name : owner.name; }
			set
			{
				if (owner == null)
				{
					base.name = value;
				}
				else
				{
					owner.name = value;
				}
			}
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return owner.GetComponents<T>();
		}

		public void GetComponents<T>(List<T> results)
		{
			owner.GetComponents(results);
		}

		public T GetComponentInChildren<T>()
		{
			return owner.GetComponentInChildren<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return owner.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return owner.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return owner.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return owner.GetComponentInParent<T>();
		}

		/// <summary>Called once the component sits on its game object, before it wakes.</summary>
		internal virtual void OnAttached()
		{
		}

		/// <summary>Called when the component is taken off its game object for good.</summary>
		internal virtual void OnDetached()
		{
		}

		internal override void DestroyNow()
		{
			if (this is Transform)
			{
				owner.DestroyNow();
				return;
			}

			DestroyComponent();
		}

		internal void DestroyComponent()
		{
			if (destroyed)
			{
				return;
			}

			Behaviour behaviour = this as Behaviour;
			if (behaviour != null && behaviour.liveEnabled)
			{
				Activation.Disable(behaviour);
			}

			MonoBehaviour script = this as MonoBehaviour;
			if (script != null)
			{
				script.StopAllCoroutines();
				if (script.awoken)
				{
					Messages.Call(script, "OnDestroy");
				}
			}

			OnDetached();
			destroyed = true;
			if (owner != null && !(this is Transform))
			{
				owner.components.Remove(this);
			}

			PlayerLoop.Forget(this);
		}
	}

	/// <summary>
	/// A component that can be enabled and disabled.
	/// </summary>
	public class Behaviour : Component
	{
		[NonSerialized] internal bool liveEnabled;
		[SerializeField] private bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}

				m_Enabled = value;
				if (destroyed || owner == null)
				{
					return;
				}

				if (value)
				{
					Activation.EnableIfLive(this);
				}
				else if (liveEnabled)
				{
					Activation.Disable(this);
				}
			}
		}

		public bool isActiveAndEnabled
		{
			get { return !destroyed && m_Enabled && owner != null && owner.activeInHierarchy; }
		}

		/// <summary>Engine side of enabling: the engine's own components start working here.</summary>
		internal virtual void OnEngineEnable()
		{
		}

		/// <summary>Engine side of disabling.</summary>
		internal virtual void OnEngineDisable()
		{
		}
	}

	/// <summary>
	/// The base of every script: the player loop sends it its messages.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;
		[NonSerialized] internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public static void print(object message)
		{
			Debug.Log(message);
		}

		// ----- Coroutines -----

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
			{
				throw new NullReferenceException("routine is null");
			}

			if (destroyed || owner == null || !owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}

			return Coroutine.Start(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
			{
				routine.Stop();
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				c.Stop();
			}
		}
	}
}
