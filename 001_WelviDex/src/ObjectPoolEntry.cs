/*
 * Serialized prefab and count for one pool slot; AsRuntimeEntry turns them into the runtime entry
 * that holds live instances.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectPoolEntry
{
  [SerializeField]
  public GameObject Prefab;
  [SerializeField]
  public int Count;
  [SerializeField, HideInInspector]
  private GameObject[] pool;

  public ObjectPoolRuntimeEntry AsRuntimeEntry()
  {
    return new ObjectPoolRuntimeEntry(Prefab, Count);
  }
}
