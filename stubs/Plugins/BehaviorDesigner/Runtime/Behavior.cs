// Stand-in for Behavior Designer: the behaviour tree component. Its tree is a root sequence of
// tasks (there are no tree assets: the host builds it), ticked each frame by the BehaviorManager
// while the component is enabled; its named shared variables and its events.
using System;
using System.Collections.Generic;
using System.Reflection;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	/// <summary>
	/// A behaviour tree on a game object. While enabled it ticks each frame: its tasks run in order,
	/// each until it reports Success or Failure; a failure or the end of the sequence starts it over on
	/// the next tick. Disabling it ends the running task; enabling it again starts from the first task.
	/// When the tree first starts, each task is placed on it and gets OnAwake; its shared-variable fields
	/// that name a variable are bound to the tree's variable of that name, and serialized ones left null
	/// get an empty variable (as a tree saved by the editor has). A task already on another tree (the
	/// tree was cloned, or given the same task) is replaced by a copy of its own.
	/// </summary>
	public abstract class Behavior : MonoBehaviour
	{
		private const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		[SerializeField]
		private List<Task> rootTasks = new List<Task>();

		[SerializeField]
		private List<SharedVariable> variables = new List<SharedVariable>();

		[NonSerialized]
		private Dictionary<string, System.Action> events = new Dictionary<string, System.Action>();

		[NonSerialized]
		private int current;

		[NonSerialized]
		private bool awoken;

		/// <summary>The tree's shared variable of that name, or null.</summary>
		public SharedVariable GetVariable(string name)
		{
			foreach (SharedVariable variable in variables)
			{
				if (variable != null && variable.Name == name)
				{
					return variable;
				}
			}

			return null;
		}

		/// <summary>Runs the handlers registered for the event.</summary>
		public void SendEvent(string name)
		{
			System.Action handler;
			if (name != null && events.TryGetValue(name, out handler) && handler != null)
			{
				handler();
			}
		}

		/// <summary>A task (or anyone) waits for an event sent to this tree.</summary>
		public void RegisterEvent(string name, System.Action handler)
		{
			System.Action existing;
			events.TryGetValue(name, out existing);
			events[name] = existing + handler;
		}

		private void OnEnable()
		{
			BehaviorManager.Ensure().Add(this);
		}

		private void OnDisable()
		{
			BehaviorManager manager = BehaviorManager.instance;
			if (manager != null)
			{
				manager.Remove(this);
			}

			StopTree();
		}

		/// <summary>Sets the root sequence (the host builds the tree).</summary>
		internal void SetRootTasks(Task[] tasks)
		{
			StopTree();
			rootTasks = new List<Task>(tasks);
			awoken = false;
		}

		/// <summary>One tick of the tree: runs tasks until one is running or the sequence ends.</summary>
		internal void Tick()
		{
			if (rootTasks.Count == 0)
			{
				return;
			}

			if (!awoken)
			{
				WakeTasks();
			}

			for (int steps = 0; steps < rootTasks.Count; steps++)
			{
				if (current >= rootTasks.Count)
				{
					current = 0;
				}

				Task task = rootTasks[current];
				if (!task.running)
				{
					task.running = true;
					task.OnStart();
				}

				TaskStatus status = task.OnUpdate();
				if (status == TaskStatus.Running || !task.running)
				{
					return;
				}

				task.running = false;
				task.OnEnd();
				current++;
				if (status == TaskStatus.Failure || current >= rootTasks.Count)
				{
					current = 0;
					return;
				}
			}
		}

		private void WakeTasks()
		{
			awoken = true;
			for (int i = 0; i < rootTasks.Count; i++)
			{
				Task task = rootTasks[i];
				bool copy = task.Owner != null && task.Owner != this;
				if (copy)
				{
					task = task.Copy();
					rootTasks[i] = task;
				}

				task.Attach(this);
				BindVariables(task, copy);
			}

			foreach (Task task in rootTasks)
			{
				if (!task.awoken)
				{
					task.awoken = true;
					task.OnAwake();
				}
			}
		}

		/// <summary>Ends the running task and goes back to the first one.</summary>
		private void StopTree()
		{
			if (rootTasks != null && current < rootTasks.Count)
			{
				Task task = rootTasks[current];
				if (task.running)
				{
					task.running = false;
					task.OnEnd();
				}
			}

			current = 0;
		}

		/// <summary>
		/// Points the task's shared-variable fields that name a variable at the tree's variable of that
		/// name; with <paramref name="copyOthers"/>, the task's other variables are replaced by copies.
		/// </summary>
		private void BindVariables(Task task, bool copyOthers)
		{
			for (Type t = task.GetType(); t != null && t != typeof(Task); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(FieldFlags))
				{
					if (!typeof(SharedVariable).IsAssignableFrom(field.FieldType) || field.IsInitOnly)
					{
						continue;
					}

					SharedVariable value = (SharedVariable)field.GetValue(task);
					if (value == null)
					{
						value = NewVariable(field);
						field.SetValue(task, value);
					}

					if (value == null)
					{
						continue;
					}

					if (!value.IsShared || string.IsNullOrEmpty(value.Name))
					{
						if (copyOthers)
						{
							field.SetValue(task, value.Copy());
						}

						continue;
					}

					SharedVariable shared = GetVariable(value.Name);
					if (shared == null)
					{
						variables.Add(value);
					}
					else if (shared != value && field.FieldType.IsInstanceOfType(shared))
					{
						field.SetValue(task, shared);
					}
				}
			}
		}

		/// <summary>
		/// An empty variable for a serialized field left null, as a tree saved by the editor holds one
		/// in every such field; null for a field the editor would not save.
		/// </summary>
		private static SharedVariable NewVariable(FieldInfo field)
		{
			bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), true);
			if (!serialized || field.FieldType.IsAbstract || field.FieldType.GetConstructor(Type.EmptyTypes) == null)
			{
				return null;
			}

			return (SharedVariable)Activator.CreateInstance(field.FieldType);
		}
	}
}
