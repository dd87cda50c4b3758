// Part of the engine stand-in (UnityEngine): game objects, their components, activation and
// messages.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// An object in a scene: a transform, a list of components, a name, tag, layer and active state.
	/// </summary>
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal SceneData sceneData;
		[NonSerialized] private bool active = true;
		[NonSerialized] private Transform ownTransform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, new Type[0])
		{
		}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			tag = "Untagged";
			sceneData = SceneRegistry.SceneForNewObjects;
			if (sceneData != null)
			{
				sceneData.roots.Add(this);
			}

			ownTransform = new Transform();
			Attach(ownTransform);
			foreach (Type type in components)
			{
				AddComponent(type);
			}
		}

		/// <summary>Creates a game object that is an asset (a prefab): in no scene, never awake.</summary>
		internal static GameObject CreateAsset(string name)
		{
			bool savedAsset = SceneRegistry.creatingAsset;
			SceneRegistry.creatingAsset = true;
			try
			{
				return new GameObject(name);
			}
			finally
			{
				SceneRegistry.creatingAsset = savedAsset;
			}
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		/// <summary>
		/// Any string is accepted here, unlike Unity, which throws for a tag not defined in the
		/// project's tag settings.
		/// </summary>
		public string tag { get; set; }

		/// <summary>
		/// Any value is kept here, unlike Unity, which reports an error for a layer outside 0 to
		/// 31.
		/// </summary>
		public int layer { get; set; }

		public bool isStatic { get; set; }

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !active)
				{
					return false;
				}

				Transform parent = ownTransform.parent;
				if (parent == null)
				{
					return sceneData != null && sceneData.isLoaded;
				}

				return parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value || destroyed)
			{
				return;
			}

			List<Behaviour> before = Activation.CollectActive(this);
			active = value;
			Activation.Refresh(this, before);
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		// ----- Components -----

		internal void Attach(Component component)
		{
			component.owner = this;
			components.Add(component);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (destroyed)
			{
				return null;
			}

			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type needed in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
				{
					if (needed != null && GetComponent(needed) == null && !needed.IsAbstract)
					{
						AddComponent(needed);
					}
				}
			}

			if (componentType == typeof(Transform) || typeof(Transform).IsAssignableFrom(componentType))
			{
				return ReplaceTransform(componentType);
			}

			Component component = (Component)Activator.CreateInstance(componentType, true);
			component.name = name;
			SerializedFields.ApplyDefaults(component);
			Attach(component);
			component.OnAttached();
			Activation.Added(component);
			return component;
		}

		private Component ReplaceTransform(Type transformType)
		{
			if (ownTransform.GetType() == transformType)
			{
				return ownTransform;
			}

			Transform replacement = (Transform)Activator.CreateInstance(transformType, true);
			replacement.CopyHierarchyFrom(ownTransform);
			components[components.IndexOf(ownTransform)] = replacement;
			replacement.owner = this;
			ownTransform.destroyed = true;
			ownTransform = replacement;
			return replacement;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}

			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && c.GetType().Name == type)
				{
					return c;
				}
			}

			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			GetComponents(found);
			return found.ToArray();
		}

		public void GetComponents<T>(List<T> results)
		{
			results.Clear();
			foreach (Component c in components)
			{
				if (!c.destroyed && c is T)
				{
					results.Add((T)(object)c);
				}
			}
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			foreach (GameObject go in Hierarchy(includeInactive))
			{
				Component c = go.GetComponent(type);
				if (c != null)
				{
					return c;
				}
			}

			return null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			GetComponentsInChildren(includeInactive, found);
			return found.ToArray();
		}

		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
		{
			results.Clear();
			foreach (GameObject go in Hierarchy(includeInactive))
			{
				foreach (Component c in go.components)
				{
					if (!c.destroyed && c is T)
					{
						results.Add((T)(object)c);
					}
				}
			}
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)GetComponentInParent(typeof(T));
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = ownTransform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy && t.gameObject != this)
				{
					continue;
				}

				Component c = t.gameObject.GetComponent(type);
				if (c != null)
				{
					return c;
				}
			}

			return null;
		}

		/// <summary>This object and its descendants, depth first, skipping inactive ones unless asked.</summary>
		internal IEnumerable<GameObject> Hierarchy(bool includeInactive)
		{
			if (destroyed || (!includeInactive && !activeInHierarchy))
			{
				yield break;
			}

			yield return this;
			for (int i = 0; i < ownTransform.childCount; i++)
			{
				foreach (GameObject go in ownTransform.GetChild(i).gameObject.Hierarchy(includeInactive))
				{
					yield return go;
				}
			}
		}

		// ----- Messages -----

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Messages.Send(this, methodName, value, true) && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// ----- Finding -----

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in Registry.Roots())
				{
					if (root.activeInHierarchy && root.name == parts[0])
					{
						Transform found = root.transform.Find(parts[1]);
						if (found != null && found.gameObject.activeInHierarchy)
						{
							return found.gameObject;
						}
					}
				}

				return null;
			}

			foreach (GameObject go in Registry.AllGameObjects(false))
			{
				if (go.name == name)
				{
					return go;
				}
			}

			return null;
		}

		// ----- Scenes and destruction -----

		internal void MoveToScene(SceneData target)
		{
			if (sceneData == target)
			{
				return;
			}

			if (ownTransform.parent == null && sceneData != null)
			{
				sceneData.roots.Remove(this);
			}

			SetSceneRecursive(target);
			if (ownTransform.parent == null && target != null)
			{
				target.roots.Add(this);
			}
		}

		internal void SetSceneRecursive(SceneData target)
		{
			sceneData = target;
			for (int i = 0; i < ownTransform.childCount; i++)
			{
				ownTransform.GetChild(i).gameObject.SetSceneRecursive(target);
			}
		}

		internal override void DestroyNow()
		{
			if (destroyed)
			{
				return;
			}

			List<Behaviour> before = Activation.CollectActive(this);
			Activation.Deactivate(before);
			for (int i = ownTransform.childCount - 1; i >= 0; i--)
			{
				ownTransform.GetChild(i).gameObject.DestroyNow();
			}

			foreach (Component c in components.ToArray())
			{
				if (!c.destroyed)
				{
					c.DestroyComponent();
				}
			}

			ownTransform.Detach();
			if (sceneData != null)
			{
				sceneData.roots.Remove(this);
			}

			destroyed = true;
		}
	}
}
