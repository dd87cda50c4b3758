/*
 * Keeps one shared static stack of cleared lists for each element type, so callers can reuse list
 * storage. Claim takes a pooled list or makes a new one, and Release clears a list and puts it
 * back.
 */
using System.Collections.Generic;

namespace WelviDex
{
	public static class ListPool<T>
	{
		private static readonly List<List<T>> internalList = new List<List<T>>();

		public static int Count => internalList.Count;

		public static List<T> Claim()
		{
			if (internalList.Count == 0)
			{
				return new List<T>();
			}

			List<T> last = internalList[internalList.Count - 1];
			internalList.RemoveAt(internalList.Count - 1);
			return last;
		}

		public static List<T> Claim(int size)
		{
			List<T> found = null;
			int foundCount = 0;
			int index = 0;
			// Returns the first list that already fits. Otherwise it keeps the largest smaller one
			// to grow. For example, with capacities [4,16], size 8 returns the 16, and size 32
			// takes the 16 and raises its capacity to 32.
			for (int x = 0; x < internalList.Count; x++)
			{
				List<T> list = internalList[x];
				if (list.Capacity >= size)
				{
					internalList.RemoveAt(x);
					return list;
				}

				if (list.Capacity > foundCount)
				{
					index = x;
					foundCount = list.Capacity;
					found = list;
				}
			}

			if (found != null)
			{
				// Swap-remove: the last entry fills the gap, so removal costs O(1).
				internalList[index] = internalList[internalList.Count - 1];
				internalList.RemoveAt(internalList.Count - 1);
			}
			else
			{
				found = new List<T>();
			}

			found.Capacity = size;
			return found;
		}

		public static void Prewarm(int count, int size)
		{
			var lists = new List<T>[count];

			// Everything is claimed before anything is released, so each claim gets a distinct
			// list.
			for (int x = 0; x < count; x++)
			{
				lists[x] = Claim(size);
			}

			for (int x = 0; x < count; x++)
			{
				Release(lists[x]);
			}
		}

		public static void Release(List<T> list)
		{
			list.Clear();
			internalList.Add(list);
		}
	}
}
