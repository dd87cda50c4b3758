// Stand-in for UnityThreading: a bounded channel that passes values between threads.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityThreading
{
	/// <summary>
	/// Passes values between threads through a buffer of a fixed number of places: Set waits
	/// while it is full, Get waits while it is empty.
	/// </summary>
	public class Channel<T> : IDisposable
	{
		private readonly Queue<T> buffer = new Queue<T>();
		private int bufferSize;
		private bool disposed;

		/// <summary>A channel with one place.</summary>
		public Channel() : this(1)
		{
		}

		public Channel(int bufferSize)
		{
			if (bufferSize < 1)
			{
				throw new ArgumentOutOfRangeException("bufferSize", "Must be greater or equal to 1.");
			}

			this.bufferSize = bufferSize;
		}

		/// <summary>Puts a value in, waiting while the buffer is full.</summary>
		public void Set(T value)
		{
			lock (buffer)
			{
				while (buffer.Count >= bufferSize && !disposed)
				{
					Monitor.Wait(buffer);
				}

				if (disposed)
				{
					return;
				}

				buffer.Enqueue(value);
				Monitor.PulseAll(buffer);
			}
		}

		/// <summary>Takes the oldest value out, waiting while the buffer is empty (default once disposed).</summary>
		public T Get()
		{
			lock (buffer)
			{
				while (buffer.Count == 0 && !disposed)
				{
					Monitor.Wait(buffer);
				}

				if (buffer.Count == 0)
				{
					return default(T);
				}

				T value = buffer.Dequeue();
				Monitor.PulseAll(buffer);
				return value;
			}
		}

		/// <summary>Empties the channel and releases the threads waiting on it.</summary>
		public void Dispose()
		{
			lock (buffer)
			{
				disposed = true;
				buffer.Clear();
				Monitor.PulseAll(buffer);
			}
		}
	}
}
