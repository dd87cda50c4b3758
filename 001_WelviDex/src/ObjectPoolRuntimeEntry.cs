/*
 * Tracks one prefab's instances in two lists: idle ones in pooledObjects and handed-out ones in
 * unpooledObjects. Pop moves the front idle object to the handed-out list and records the peak
 * handed-out count, and Push moves an object back.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolRuntimeEntry
{
  private readonly GameObject prefab;
  private List<GameObject> pooledObjects;
  private List<GameObject> unpooledObjects;

  public ObjectPoolRuntimeEntry(GameObject prefab, int instantiateCount)
  {
    this.prefab = prefab;
    Name = prefab.name;
    pooledObjects = new List<GameObject>(instantiateCount);
    unpooledObjects = new List<GameObject>(instantiateCount);
    TotalInstantiatedCount = instantiateCount;
  }

  public string Name { get; private set; }

  /// <summary>
  /// Capacity starts at instantiateCount, but it grows if more objects are pushed; the 11th push
  /// into a capacity of 10 makes Size 20.
  /// </summary>
  public int Size { get { return pooledObjects.Capacity; } }

  public GameObject Prefab
  {
    get { return prefab; }
  }

  public int PooledCount
  {
    get { return pooledObjects.Count; }
  }

  public int UnpooledCount
  {
    get { return unpooledObjects.Count; }
  }

  public List<GameObject> UnpooledObjects
  {
    get { return unpooledObjects; }
  }

  public int TotalInstantiatedCount { get; private set; }

  public int LifetimeHighestUse { get; private set; }

  public void Push(GameObject gameObject)
  {
    pooledObjects.Add(gameObject);
    unpooledObjects.Remove(gameObject);
  }

  public GameObject Pop()
  {
    // An empty list throws here, so callers check PooledCount first.
    GameObject gameObject = pooledObjects[0];
    pooledObjects.RemoveAt(0);
    unpooledObjects.Add(gameObject);
    if (unpooledObjects.Count > LifetimeHighestUse)
    {
      LifetimeHighestUse = unpooledObjects.Count;
    }
    return gameObject;
  }
}
