// Stand-in for UnityThreading: a bounded channel that passes values between threads.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityThreading
{
	/// <summary>
	/// A channel between threads with a buffer of a fixed number of places; disposing it empties it
	/// and releases the threads waiting on it.
	/// </summary>
	public class Channel<T> : IDisposable
	{
		private readonly Queue<T> buffer = new Queue<T>();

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
		}

		/// <summary>Empties the channel and releases the threads waiting on it.</summary>
		public void Dispose()
		{
			lock (buffer)
			{
				buffer.Clear();
				Monitor.PulseAll(buffer);
			}
		}
	}
}
