// Part of the engine stand-in (UnityEngine): the engine's serialization rules, for the defaults a new
// component gets (serialized strings, lists, arrays and [Serializable] class fields are never null)
// and for what Instantiate copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class SerializedFields
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private const int MaxDepth = 7;
		private static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();
		private static readonly Assembly engine = typeof(Object).Assembly;

		/// <summary>Whether the type is declared by the engine or a plug-in stand-in, whose state is all kept.</summary>
		private static bool IsStandIn(Type type)
		{
			return type.Assembly == engine || type.Assembly.GetName().Name == "Plugins";
		}

		/// <summary>The fields the engine would serialize on this type and its bases.</summary>
		internal static FieldInfo[] Fields(Type type)
		{
			lock (cache)
			{
				FieldInfo[] fields;
				if (cache.TryGetValue(type, out fields))
				{
					return fields;
				}

				List<FieldInfo> found = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(Flags))
					{
						if (IsSerialized(f))
						{
							found.Add(f);
						}
					}
				}

				fields = found.ToArray();
				cache[type] = fields;
				return fields;
			}
		}

		private static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
			{
				return false;
			}

			if (IsStandIn(f.DeclaringType))
			{
				return true;
			}

			if (!f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0)
			{
				return false;
			}

			return IsSerializableType(f.FieldType);
		}

		private static bool IsSerializableType(Type type)
		{
			if (type.IsArray)
			{
				return type.GetArrayRank() == 1 && IsSerializableElement(type.GetElementType());
			}

			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return IsSerializableElement(type.GetGenericArguments()[0]);
			}

			return IsSerializableElement(type);
		}

		private static bool IsSerializableElement(Type type)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
			{
				return true;
			}

			// Abstract and interface types are never kept here, even on a field marked
			// [SerializeReference], which Unity serializes.
			if (type.IsArray || type.IsAbstract || type.IsInterface || typeof(Delegate).IsAssignableFrom(type))
			{
				return false;
			}

			if (type.IsGenericType && type.GetGenericTypeDefinition() != typeof(List<>))
			{
				return type.IsSerializable && !type.IsGenericTypeDefinition && !type.Namespace.StartsWith("System");
			}

			return type.IsSerializable && (type.Namespace == null || !type.Namespace.StartsWith("System"));
		}

		/// <summary>Gives null serialized strings, lists, arrays and serializable classes their empty value.</summary>
		internal static void ApplyDefaults(object target)
		{
			ApplyDefaults(target, 0);
		}

		private static void ApplyDefaults(object target, int depth)
		{
			if (depth > MaxDepth)
			{
				return;
			}

			foreach (FieldInfo f in Fields(target.GetType()))
			{
				if (IsStandIn(f.DeclaringType))
				{
					continue;
				}

				object value = f.GetValue(target);
				if (value != null)
				{
					if (!(value is Object) && !(value is string) && !(value is IList) && !f.FieldType.IsPrimitive && !f.FieldType.IsEnum && value.GetType().IsSerializable && depth < MaxDepth)
					{
						ApplyDefaults(value, depth + 1);
						if (f.FieldType.IsValueType)
						{
							f.SetValue(target, value);
						}
					}

					continue;
				}

				object created = Empty(f.FieldType, depth);
				if (created != null)
				{
					f.SetValue(target, created);
				}
			}
		}

		private static object Empty(Type type, int depth)
		{
			if (type == typeof(string))
			{
				return "";
			}

			if (type.IsArray)
			{
				return Array.CreateInstance(type.GetElementType(), 0);
			}

			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Activator.CreateInstance(type);
			}

			if (typeof(Object).IsAssignableFrom(type) || type.IsValueType)
			{
				return null;
			}

			if (depth >= MaxDepth)
			{
				return null;
			}

			object created = New(type);
			ApplyDefaults(created, depth + 1);
			return created;
		}

		/// <summary>A new instance as the engine makes one: by its parameterless constructor, else uninitialized.</summary>
		private static object New(Type type)
		{
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
			{
				return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			}

			return Activator.CreateInstance(type, true);
		}

		/// <summary>Copies the serialized fields of <paramref name="source"/> into <paramref name="target"/>,
		/// pointing references to cloned objects at their clones.</summary>
		internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
		{
			ISerializationCallbackReceiver receiver = source as ISerializationCallbackReceiver;
			if (receiver != null)
			{
				receiver.OnBeforeSerialize();
			}

			foreach (FieldInfo f in Fields(source.GetType()))
			{
				f.SetValue(target, CopyValue(f.GetValue(source), map, 0));
			}

			receiver = target as ISerializationCallbackReceiver;
			if (receiver != null)
			{
				receiver.OnAfterDeserialize();
			}
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
			{
				return value;
			}

			Object obj = value as Object;
			if (obj != null)
			{
				Object clone;
				return map.TryGetValue(obj, out clone) ? clone : value;
			}

			if (value is Delegate)
			{
				return value;
			}

			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				}

				return copy;
			}

			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					list.Add(CopyValue(item, map, depth + 1));
				}

				return list;
			}

			if (depth >= MaxDepth || !type.IsSerializable || (type.Namespace != null && type.Namespace.StartsWith("System")))
			{
				return value;
			}

			ISerializationCallbackReceiver receiver = value as ISerializationCallbackReceiver;
			if (receiver != null)
			{
				receiver.OnBeforeSerialize();
			}

			object result = type.IsValueType ? value : New(type);
			foreach (FieldInfo f in Fields(type))
			{
				f.SetValue(result, CopyValue(f.GetValue(value), map, depth + 1));
			}

			receiver = result as ISerializationCallbackReceiver;
			if (receiver != null)
			{
				receiver.OnAfterDeserialize();
			}

			return result;
		}
	}
}
