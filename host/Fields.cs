using System;
using System.Reflection;

namespace Host
{
	/// <summary>
	/// Sets the serialized values a scene or prefab holds (private [SerializeField] fields
	/// included), as the engine does when it loads one.
	/// </summary>
	public static class Fields
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		/// <summary>Sets the field named <paramref name="name"/> on the object or one of its bases.</summary>
		public static T Set<T>(T target, string name, object value)
		{
			FieldInfo field = Find(target.GetType(), name);
			field.SetValue(target, value);
			return target;
		}

		/// <summary>The field named <paramref name="name"/> on the type or one of its bases.</summary>
		public static FieldInfo Find(Type type, string name)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				FieldInfo field = t.GetField(name, Flags);
				if (field != null)
				{
					return field;
				}
			}

			throw new MissingFieldException(type.FullName, name);
		}
	}
}
