// Part of the engine stand-in (UnityEngine): Instantiate — clones a game object's hierarchy with
// its components' serialized fields (references inside the clone point at the clone), or a
// scriptable object; the clone wakes once it is whole.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}

			GameObject sourceObject = original as GameObject;
			Component sourceComponent = original as Component;
			if (sourceComponent != null)
			{
				sourceObject = sourceComponent.gameObject;
			}

			if (sourceObject == null)
			{
				return CloneObject(original);
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone;
			Activation.BeginDefer();
			SceneData savedScene = SceneRegistry.overrideScene;
			bool savedAsset = SceneRegistry.creatingAsset;
			try
			{
				SceneRegistry.creatingAsset = false;
				SceneRegistry.overrideScene = parent != null ? parent.gameObject.sceneData : null;
				clone = CloneHierarchy(sourceObject, map);
				foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
				{
					if (pair.Key is Component && !(pair.Key is Transform))
					{
						SerializedFields.CopyFields(pair.Key, pair.Value, map);
						SerializedFields.ApplyDefaults(pair.Value);
					}
				}

				clone.name = sourceObject.name + "(Clone)";
				Transform t = clone.transform;
				if (parent != null)
				{
					t.SetParent(parent, false);
					if (position.HasValue)
					{
						t.position = position.Value;
						t.rotation = rotation.Value;
					}
					else if (worldPositionStays)
					{
						t.position = sourceObject.transform.position;
						t.rotation = sourceObject.transform.rotation;
					}
				}
				else if (position.HasValue)
				{
					t.position = position.Value;
					t.rotation = rotation.Value;
				}

				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Value is Component)
					{
						((Component)pair.Value).OnAttached();
					}
				}
			}
			finally
			{
				SceneRegistry.overrideScene = savedScene;
				SceneRegistry.creatingAsset = savedAsset;
			}

			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Value is Component && !(pair.Value is Transform))
				{
					Activation.Added((Component)pair.Value);
				}
			}

			Activation.EndDefer();
			return sourceComponent != null ? map[sourceComponent] : clone;
		}

		private static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name);
			clone.tag = source.tag;
			clone.layer = source.layer;
			clone.isStatic = source.isStatic;
			if (!source.activeSelf)
			{
				clone.SetActive(false);
			}

			map[source] = clone;
			Transform from = source.transform;
			Transform to = clone.transform;
			if (from.GetType() != to.GetType())
			{
				to = (Transform)clone.AddComponent(from.GetType());
			}

			map[from] = to;
			SerializedFields.CopyFields(from, to, map);
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
				{
					continue;
				}

				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				clone.Attach(copy);
				map[c] = copy;
			}

			for (int i = 0; i < from.childCount; i++)
			{
				GameObject child = CloneHierarchy(from.GetChild(i).gameObject, map);
				child.transform.SetParent(to, false);
			}

			return clone;
		}

		private static Object CloneObject(Object original)
		{
			Object clone = (Object)Activator.CreateInstance(original.GetType(), true);
			SerializedFields.CopyFields(original, clone, new Dictionary<Object, Object>());
			clone.name = original.name + "(Clone)";
			ScriptableObject so = clone as ScriptableObject;
			if (so != null)
			{
				so.Created();
			}

			return clone;
		}
	}
}
