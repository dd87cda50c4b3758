// Part of the engine stand-in (UnityEngine): coroutines and the instructions they yield
// (null, WaitForSeconds, WaitForSecondsRealtime, WaitForEndOfFrame, WaitForFixedUpdate,
// CustomYieldInstruction, AsyncOperation, nested routines and coroutines).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Base of the instructions a coroutine yields.</summary>
	public class YieldInstruction
	{
	}

	/// <summary>Waits the given number of scaled seconds.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>Resumes at the end of the frame, after LateUpdate.</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>Resumes after the next FixedUpdate.</summary>
	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	/// <summary>A yield instruction of its own: the coroutine waits while <see cref="keepWaiting"/>.</summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return keepWaiting;
		}

		public void Reset()
		{
		}
	}

	/// <summary>Waits the given number of unscaled seconds.</summary>
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		private readonly float until;

		public WaitForSecondsRealtime(float time)
		{
			until = Time.realtimeSinceStartup + time;
		}

		public override bool keepWaiting
		{
			get { return Time.realtimeSinceStartup < until; }
		}
	}

	/// <summary>
	/// A running coroutine: a stack of routines (a yielded routine runs nested) and what it waits on.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait
		{
			None,
			NextFrame,
			Seconds,
			EndOfFrame,
			FixedUpdate,
			Routine,
			Coroutine,
			Operation
		}

		internal readonly MonoBehaviour owner;
		private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal Wait wait;
		private float until;
		private int fromFrame;
		private Coroutine waitingOn;
		private AsyncOperation operation;
		internal bool done;
		private bool running;
		private readonly List<Coroutine> waiters = new List<Coroutine>();

		private Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			owner.coroutines.Add(c);
			PlayerLoop.Track(owner);
			c.Advance();
			return c;
		}

		internal void Stop()
		{
			Finish();
		}

		private void Finish()
		{
			if (done)
			{
				return;
			}

			done = true;
			stack.Clear();
			owner.coroutines.Remove(this);
			foreach (Coroutine waiter in waiters.ToArray())
			{
				if (!waiter.done && waiter.wait == Wait.Coroutine)
				{
					waiter.wait = Wait.NextFrame;
					waiter.fromFrame = Time.frameCount - 1;
				}
			}

			waiters.Clear();
		}

		/// <summary>Whether what the coroutine waits on is over, at this point of the frame.</summary>
		internal bool Ready(PlayerLoop.Phase phase)
		{
			switch (wait)
			{
				case Wait.NextFrame:
					return phase == PlayerLoop.Phase.Update && Time.frameCount > fromFrame;
				case Wait.Seconds:
					return phase == PlayerLoop.Phase.Update && Time.frameCount > fromFrame && Time.time >= until;
				case Wait.EndOfFrame:
					return phase == PlayerLoop.Phase.EndOfFrame;
				case Wait.FixedUpdate:
					return phase == PlayerLoop.Phase.FixedUpdate;
				case Wait.Routine:
					return phase == PlayerLoop.Phase.Update && Time.frameCount > fromFrame;
				case Wait.Operation:
					return phase == PlayerLoop.Phase.Update && operation.isDone;
				default:
					return false;
			}
		}

		/// <summary>Runs the routine on until its next wait or its end.</summary>
		internal void Advance()
		{
			if (running || done)
			{
				return;
			}

			running = true;
			try
			{
				while (stack.Count > 0)
				{
					if (owner.destroyed)
					{
						Finish();
						return;
					}

					IEnumerator top = stack.Peek();
					bool more;
					try
					{
						more = top.MoveNext();
					}
					catch (Exception e)
					{
						Debug.LogException(e, owner);
						Finish();
						return;
					}

					// The routine may have stopped itself (its object deactivated or destroyed, or stopped by name).
					if (done)
					{
						return;
					}

					if (!more)
					{
						stack.Pop();
						continue;
					}

					if (top is CustomYieldInstruction)
					{
						Await(Wait.Routine);
						return;
					}

					object yielded = top.Current;
					if (yielded == null)
					{
						Await(Wait.NextFrame);
						return;
					}

					WaitForSeconds seconds = yielded as WaitForSeconds;
					if (seconds != null)
					{
						Await(Wait.Seconds);
						until = Time.time + seconds.seconds;
						return;
					}

					if (yielded is WaitForEndOfFrame)
					{
						Await(Wait.EndOfFrame);
						return;
					}

					if (yielded is WaitForFixedUpdate)
					{
						Await(Wait.FixedUpdate);
						return;
					}

					Coroutine other = yielded as Coroutine;
					if (other != null)
					{
						if (other.done)
						{
							Await(Wait.NextFrame);
							return;
						}

						Await(Wait.Coroutine);
						waitingOn = other;
						other.waiters.Add(this);
						return;
					}

					AsyncOperation op = yielded as AsyncOperation;
					if (op != null)
					{
						if (op.isDone)
						{
							Await(Wait.NextFrame);
							return;
						}

						Await(Wait.Operation);
						operation = op;
						return;
					}

					IEnumerator nested = yielded as IEnumerator;
					if (nested != null)
					{
						stack.Push(nested);
						continue;
					}

					Await(Wait.NextFrame);
					return;
				}

				Finish();
			}
			finally
			{
				running = false;
			}
		}

		private void Await(Wait what)
		{
			wait = what;
			fromFrame = Time.frameCount;
			waitingOn = null;
			operation = null;
		}
	}
}
