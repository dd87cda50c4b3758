// Stand-in for Behavior Designer: the base of every task, with its lifecycle hooks and what it
// reaches of its tree (owner, game object, transform, coroutines).
using System;
using System.Collections;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
	/// <summary>
	/// A task of a behaviour tree. The tree calls OnAwake once, OnStart when the task starts, OnUpdate
	/// each tick until it reports Success or Failure, then OnEnd.
	/// </summary>
	[Serializable]
	public abstract class Task
	{
		/// <summary>The game object of the tree that runs this task.</summary>
		[NonSerialized]
		protected GameObject gameObject;

		/// <summary>The transform of the tree that runs this task.</summary>
		[NonSerialized]
		protected Transform transform;

		[NonSerialized]
		private Behavior owner;

		[NonSerialized]
		internal bool awoken;

		[NonSerialized]
		internal bool running;

		/// <summary>The tree that runs this task.</summary>
		public Behavior Owner
		{
			get { return owner; }
			set { owner = value; }
		}

		/// <summary>Once, when the tree that holds the task first starts.</summary>
		public virtual void OnAwake()
		{
		}

		/// <summary>Each time the task starts running.</summary>
		public virtual void OnStart()
		{
		}

		/// <summary>Each tick while the task runs; Running keeps it running.</summary>
		public virtual TaskStatus OnUpdate()
		{
			return TaskStatus.Success;
		}

		/// <summary>When the task stops running (done, or its tree stopped).</summary>
		public virtual void OnEnd()
		{
		}

		/// <summary>The editor resets the task's values; the tree never calls it.</summary>
		public virtual void OnReset()
		{
		}

		/// <summary>The editor draws the task's gizmos; the tree never calls it.</summary>
		public virtual void OnDrawGizmos()
		{
		}

		/// <summary>Runs a coroutine on the tree's component.</summary>
		protected Coroutine StartCoroutine(IEnumerator routine)
		{
			return owner.StartCoroutine(routine);
		}

		protected T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>The given game object, or the tree's own when it is null.</summary>
		protected GameObject GetDefaultGameObject(GameObject go)
		{
			if (go == null)
			{
				return gameObject;
			}

			return go;
		}

		/// <summary>A fresh copy of the task, with the same field values, for another tree.</summary>
		internal Task Copy()
		{
			Task copy = (Task)MemberwiseClone();
			copy.owner = null;
			copy.awoken = false;
			copy.running = false;
			return copy;
		}

		/// <summary>Places the task on its tree before it wakes.</summary>
		internal void Attach(Behavior behavior)
		{
			owner = behavior;
			gameObject = behavior.gameObject;
			transform = behavior.transform;
		}
	}
}
