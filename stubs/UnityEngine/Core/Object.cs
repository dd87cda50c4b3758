// Part of the engine stand-in (UnityEngine): the base of every engine object, with the engine's
// null semantics (a destroyed object equals null and is false), instantiation and destruction.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Base of every engine object.
	/// </summary>
	public class Object
	{
		[NonSerialized] private static int nextInstanceID = 0;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal bool destroyQueued;
		[NonSerialized] private int instanceID;
		[NonSerialized] private string objectName = "";

		public Object()
		{
			instanceID = System.Threading.Interlocked.Decrement(ref nextInstanceID);
		}

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value ?? ""; }
		}

		public HideFlags hideFlags { get; set; }

		public int GetInstanceID()
		{
			return instanceID;
		}

		public override int GetHashCode()
		{
			return instanceID;
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null && !(other is Object))
			{
				return false;
			}

			return CompareObjects(this, o);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		private static bool IsNativeNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		private static bool CompareObjects(Object a, Object b)
		{
			bool aNull = IsNativeNull(a);
			bool bNull = IsNativeNull(b);
			if (aNull && bNull)
			{
				return true;
			}

			if (aNull || bNull)
			{
				return false;
			}

			return ReferenceEquals(a, b);
		}

		public static bool operator ==(Object x, Object y)
		{
			return CompareObjects(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !CompareObjects(x, y);
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNativeNull(exists);
		}

		// ----- Instantiation -----

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original, null, false, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, null, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		// ----- Destruction -----

		/// <summary>
		/// Destroys the object at the end of the frame (or after <paramref name="t"/> seconds).
		/// </summary>
		public static void Destroy(Object obj, float t)
		{
			if (IsNativeNull(obj))
			{
				return;
			}

			PlayerLoop.QueueDestroy(obj, t);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void DestroyImmediate(Object obj)
		{
			DestroyImmediate(obj, false);
		}

		/// <summary>
		/// The flag is ignored and assets are destroyed too, unlike Unity, which refuses to destroy
		/// an asset unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (IsNativeNull(obj))
			{
				return;
			}

			obj.DestroyNow();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component)
			{
				go = ((Component)target).gameObject;
			}

			if (go == null)
			{
				return;
			}

			if (go.transform.parent != null)
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}

			go.MoveToScene(SceneRegistry.DontDestroyOnLoadScene);
		}

		/// <summary>
		/// The engine's own teardown of this object; overridden by the object kinds that hold others.
		/// </summary>
		internal virtual void DestroyNow()
		{
			destroyed = true;
		}

		// ----- Finding -----

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Registry.FindAll(type, false))
			{
				return o;
			}

			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Object o in Registry.FindAll(typeof(T), false))
			{
				found.Add((T)o);
			}

			return found.ToArray();
		}
	}
}
