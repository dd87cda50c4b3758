/*
 * Serialized list of prefab and count entries that ObjectPool reads at startup. Add raises the
 * count for a prefab already listed and otherwise appends an entry with count 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class ObjectPoolData : ScriptableObject
{
  [SerializeField]
  public List<ObjectPoolEntry> Entries;

  public ObjectPoolData()
  {
    Entries = new List<ObjectPoolEntry>();
  }

  public bool Contains(GameObject gameObject)
  {
    // A linear scan, so Add walks the list twice for a prefab already present.
    return Entries.Select(e => e.Prefab).Contains(gameObject);
  }

  public void Add(GameObject prefab)
  {
    if (Contains(prefab))
    {
      var entry = GetEntryForPrefab(prefab);
      entry.Count += 1;
    }
    else
    {
      Entries.Add(new ObjectPoolEntry{Prefab = prefab, Count = 1});
    }
  }

  private ObjectPoolEntry GetEntryForPrefab(GameObject prefab)
  {
    foreach (var entry in Entries)
    {
      if (entry.Prefab == prefab)
      {
        return entry;
      }
    }
    return null;
  }
}
