/*
 * Hands out arrays whose lengths are powers of two, keeping released arrays in one stack per
 * exponent so that Claim can reuse them. Claim rounds the request up to a power of two, and
 * Release puts the array back in the matching stack. Default is one shared pool, created on first
 * use.
 */
using System;
using System.Collections.Generic;

namespace WelviDex
{
	public class ArrayPool<T>
	{
		const int MAX_SIZE = 1024 * 1024 * 1024;
		
		static ArrayPool<T> defaultPool;
		readonly Stack<T[]>[] buckets = new Stack<T[]>[31];

		public static ArrayPool<T> Default
		{
			get
			{
				if (defaultPool == null)
				{
					defaultPool = new ArrayPool<T>();
				}
				return defaultPool;
			}
		}

		public T[] Claim(int minimumSize)
		{
			if (minimumSize >= MAX_SIZE || minimumSize < 0)
			{
				throw new ArgumentException("Your minimumSize is too high.");
			}

			int index = 0;
			// This finds the smallest power of two that is at least minimumSize. For example, 100
			// gives index 7, an array of 128. A request of 0 gives index 0, an array of length 1.
			while (1 << index < minimumSize) { index++; }

			if (this.buckets[index] == null)
			{
				this.buckets[index] = new Stack<T[]>();
			}

			if (this.buckets[index].Count > 0)
			{
				return this.buckets[index].Pop();
			}

			return new T[1 << index];
		}

		public void Release(ref T[] array)
		{
			int index = 0;
			// Index stops at 30. A length of 0 or any non-power-of-two length fails the check
			// below, and clearing the caller's reference keeps it from using the pooled array.
			while (1 << index < array.Length && index < 30) { index++; }
			if (array.Length != 1 << index)
			{
				throw new ArgumentException("Array length is not a power of two");
			}

			if (this.buckets[index] == null)
			{
				this.buckets[index] = new Stack<T[]>();
			}

			this.buckets[index].Push(array);
			array = null;
		}
	}
}
