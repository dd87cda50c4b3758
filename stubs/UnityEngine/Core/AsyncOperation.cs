// Part of the engine stand-in (UnityEngine): an operation that completes over frames (scene loads,
// resource and bundle requests). A coroutine that yields it waits until it is done.
using System;

namespace UnityEngine
{
	/// <summary>
	/// An operation in progress.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		private Action<AsyncOperation> completedHandlers;

		public bool isDone { get; private set; }

		public float progress { get; internal set; }

		public bool allowSceneActivation { get; set; } = true;

		public event Action<AsyncOperation> completed
		{
			add
			{
				if (isDone)
				{
					value(this);
				}
				else
				{
					completedHandlers += value;
				}
			}

			remove
			{
				completedHandlers -= value;
			}
		}

		internal void Complete()
		{
			progress = 1f;
			isDone = true;
			Action<AsyncOperation> handlers = completedHandlers;
			completedHandlers = null;
			if (handlers != null)
			{
				handlers(this);
			}
		}
	}
}
