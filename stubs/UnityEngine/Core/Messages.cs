// Part of the engine stand-in (UnityEngine): finds and calls the messages a script declares
// (Awake, Update, OnTriggerEnter, ...), as the engine does, by name, public or not.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		private static readonly object cacheLock = new object();

		/// <summary>
		/// The method named <paramref name="name"/> that the type (or a base script) declares; where it
		/// declares the message with and without a parameter, the one that fits the call.
		/// </summary>
		internal static MethodInfo Find(Type type, string name, bool withArgument = false)
		{
			string key = withArgument ? name + "(arg)" : name;
			lock (cacheLock)
			{
				Dictionary<string, MethodInfo> methods;
				if (!cache.TryGetValue(type, out methods))
				{
					methods = new Dictionary<string, MethodInfo>();
					cache[type] = methods;
				}

				MethodInfo found;
				if (!methods.TryGetValue(key, out found))
				{
					for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
					{
						foreach (MethodInfo m in t.GetMethods(Flags))
						{
							if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
							{
								if (found == null || (m.GetParameters().Length == 1) == withArgument)
								{
									found = m;
								}
							}
						}

						if (found != null)
						{
							break;
						}
					}

					methods[key] = found;
				}

				return found;
			}
		}

		/// <summary>Calls the message if the script has it; an exception is logged, as the engine does.</summary>
		internal static bool Call(Object target, string name, object argument = null)
		{
			MethodInfo method = Find(target.GetType(), name, argument != null);
			if (method == null)
			{
				return false;
			}

			Invoke(target, method, argument);
			return true;
		}

		internal static void Invoke(Object target, MethodInfo method, object argument)
		{
			object result;
			try
			{
				ParameterInfo[] parameters = method.GetParameters();
				result = method.Invoke(target, parameters.Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e, target);
				return;
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e, target);
				return;
			}

			IEnumerator routine = result as IEnumerator;
			MonoBehaviour script = target as MonoBehaviour;
			if (routine != null && script != null && !script.destroyed && script.owner != null && script.owner.activeInHierarchy)
			{
				Coroutine.Start(script, routine);
			}
		}

		/// <summary>Sends a message to every script on the game object; answers whether one took it.</summary>
		internal static bool Send(GameObject go, string name, object argument, bool includeDisabled)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour script = c as MonoBehaviour;
				if (script == null || script.destroyed || (!includeDisabled && !script.enabled))
				{
					continue;
				}

				received |= Call(script, name, argument);
			}

			return received;
		}
	}
}
