using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class provides a simple wrapper around a SortedList that can be used
/// in editor scripts. This could be used for similar classes of descendent Dictionaries,
/// but this was a one-time solution. (And yes, it's kind of slow on init.)
/// </summary>
[Serializable]
public class SerializableSortedList<T, U> : ISerializationCallbackReceiver, IDictionary<T, U>, ICollection<KeyValuePair<T, U>>, IEnumerable<KeyValuePair<T, U>> {
	/// <summary>
	/// The sorted list is the live data; the two lists below exist only so Unity can serialize the
	/// contents.
	/// </summary>
	private readonly SortedList<T, U> internalList = new SortedList<T, U> ();
	[SerializeField]
	private List<T> keys = new List<T> ();
	[SerializeField]
	private List<U> values = new List<U> ();

	public int Count
	{
		get
		{
			return this.internalList.Count;
		}
	}

	public ICollection<T> Keys
	{
		get
		{
			return this.internalList.Keys;
		}
	}

	public ICollection<U> Values
	{
		get
		{
			return this.internalList.Values;
		}
	}

	public U this[T key]
	{
		get
		{
			return this.internalList[key];
		}
		set
		{
			this.internalList[key] = value;
		}
	}

	public bool IsReadOnly
	{
		get
		{
			return false;
		}
	}

	public SerializableSortedList()
	{
	}

	public SerializableSortedList(SerializableSortedList<T, U> original)
	{
		// Shares the same underlying list as the original rather than copying it, so changes to
		// either are seen by both.
		this.internalList = original.internalList;
	}

	/// <summary>
	/// Rebuilds the parallel key and value lists in sorted order every time Unity serializes.
	/// </summary>
	public void OnBeforeSerialize()
	{
		this.keys.Clear();
		this.values.Clear();

		foreach (var kvp in this.internalList)
		{
			this.keys.Add(kvp.Key);
			this.values.Add(kvp.Value);
		}
	}

	public void OnAfterDeserialize()
	{
		this.internalList.Clear();

		// If the inspector leaves the lists with different lengths, the extra entries are dropped
		// instead of raising an error. A duplicate key still throws from Add.
		var length = Math.Min(this.keys.Count, this.values.Count);
		for (var i = 0; i != length; ++i)
			this.internalList.Add(keys[i], values[i]);
	}

	public void Add(T key, U value)
	{
		this.internalList.Add(key, value);
	}

	public bool ContainsKey(T key)
	{
		return this.internalList.ContainsKey(key);
	}

	public bool Remove(T key)
	{
		return this.internalList.Remove(key);
	}

	public bool TryGetValue(T key, out U value)
	{
		return this.internalList.TryGetValue(key, out value);
	}

	public void Add(KeyValuePair<T, U> item)
	{
		Add(item.Key, item.Value);
	}

	public void Clear()
	{
		this.internalList.Clear();
	}

	public bool Contains(KeyValuePair<T, U> item)
	{
		// Compares only the key, so a pair whose value differs still counts as contained.
		return ContainsKey(item.Key);
	}

	public void CopyTo(KeyValuePair<T, U>[] array, int arrayIndex)
	{
		for (int i = 0; i < this.internalList.Count; i++)
		{
			array[arrayIndex + i] = new KeyValuePair<T, U>(internalList.Keys[i], internalList.Values[i]);
		}
	}

	public bool Remove(KeyValuePair<T, U> item)
	{
		return Remove(item.Key);
	}

	public U GetByIndex(int index)
	{
		return this.internalList.Values[index];
	}

	public void Insert(int index, T key, U value)
	{
		// SortedList's Keys and Values collections are read-only, because position is set by
		// key order; the entry is added and placed by its key, so index is not used.
		this.internalList.Add(key, value);
	}

	public void Merge(SerializableSortedList<T, U> listToMerge)
	{
		foreach (KeyValuePair<T, U> x in listToMerge)
		{
			if (!this.internalList.ContainsKey(x.Key))
			{
				// Ensures the key exists, so the indexer assignment below always overwrites it;
				// values from listToMerge win on conflicts.
				this.internalList.Add(x.Key, default(U));
			}

			// Handles assignment if key already exists
			this[x.Key] = x.Value;
		}
	}

	public IEnumerator<KeyValuePair<T, U>> GetEnumerator()
	{
		foreach (KeyValuePair<T, U> entry in this.internalList)
		{
		    yield return entry;
		}
	}

    IEnumerator IEnumerable.GetEnumerator()
	{
		return this.internalList.GetEnumerator();
	}
}
