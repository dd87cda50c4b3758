// Part of the engine stand-in (UnityEngine): data objects that live outside scenes.
using System;

namespace UnityEngine
{
	/// <summary>
	/// A data object; it gets Awake and OnEnable when created, OnDisable and OnDestroy when destroyed.
	/// </summary>
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			SerializedFields.ApplyDefaults(so);
			so.Created();
			return so;
		}

		internal void Created()
		{
			Registry.scriptables.Add(this);
			Messages.Call(this, "Awake");
			Messages.Call(this, "OnEnable");
		}

		internal override void DestroyNow()
		{
			if (destroyed)
			{
				return;
			}

			Messages.Call(this, "OnDisable");
			Messages.Call(this, "OnDestroy");
			Registry.scriptables.Remove(this);
			base.DestroyNow();
		}
	}
}
