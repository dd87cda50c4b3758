/*
 * Singleton pool of prefab instances keyed by name. Start loads an ObjectPoolData resource
 * asynchronously, then Initialize builds one runtime entry per data entry and fills each with Size
 * inactive instances, either at once or spread over frames. GetObjectForType pops and activates an
 * idle instance, or creates an unpooled one when allowed. PoolObject deactivates an instance and
 * returns it to the entry matching its name. Until Initialize runs, entries is null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelviDex.Logger;
using WelviDex.Promises;
using MovementEffects;
using UnityEngine;
using Logger = WelviDex.Logger.Logger;
using Object = UnityEngine.Object;

[Serializable]
[AddComponentMenu("Gameplay/ObjectPool")]
[SingletonName("__ObjectPool")]
public class ObjectPool : Singleton<ObjectPool>, ILoadable
{
  public enum InstantiationTechnique
  {
    Default,
    Deferred
  }

  [SerializeField]
  private ObjectPoolData poolFile;
  [SerializeField]
  private InstantiationTechnique instantiationTechnique;

  /// <summary>
  /// Keyed by prefab name; pooled instances are renamed to that name so PoolObject can find their
  /// entry.
  /// </summary>
  private System.Collections.Generic.Dictionary<string, ObjectPoolRuntimeEntry> entries;
  private int totalCount;
  private int populatedCount;

  public bool Populated { get; private set; }

  public float PopulationProgress
  {
    get
    {
      // With no entries this reports complete instead of dividing by zero; for example, 30 of 120
      // gives 0.25.
      return totalCount == 0 ? 1 : (float)populatedCount / totalCount;
    }
  }

  public float Progress
  {
    get
    {
      return PopulationProgress;
    }
  }

  public ReadOnlyDictionary<String, ObjectPoolRuntimeEntry> Entries
  {
    get
    {
      return entries.AsReadOnly();
    }
  }

  private void Start()
  {
    LoadPoolFile().Catch(Logger.LogException).Done((data) =>
    {
      poolFile = data;
      Initialize();
    });
  }

  private IPromise<ObjectPoolData> LoadPoolFile()
  {
    var pathWithoutExtension = Path.Combine(Path.GetFileName("Resources/ObjectPool"), Path.GetFileNameWithoutExtension("Assets/Resources/ObjectPool"));
    var promise = ResourceLoader.LoadResourceAsync<ObjectPoolData>(pathWithoutExtension);
    return promise;
  }

  public void Initialize()
  {
    Logger.Log("Initializing object pool");
    populatedCount = 0;
    totalCount = 0;
    int count = poolFile.Entries.Count;
    entries = new System.Collections.Generic.Dictionary<string, ObjectPoolRuntimeEntry>();
    for (int i = 0; i < count; i++)
    {
      var entry = poolFile.Entries[i].AsRuntimeEntry();

      try
      {
        // Dictionary.Add throws ArgumentException on a duplicate name; it is logged and rethrown,
        // which stops Initialize before any instance is created.
        entries.Add(entry.Name, entry);
        totalCount += entry.Size;
      }
      catch (ArgumentException)
      {
        Logger.Log("Duplicated Object Pool Entry: " + entry.Name);
        throw;
      }
    }

    switch (instantiationTechnique)
    {
      case InstantiationTechnique.Default:
        PopulatePool();
        break;
      case InstantiationTechnique.Deferred:
        Timing.RunCoroutine(DeferredPopulatePool());
        break;
    }
  }

  private void PopulatePool()
  {
    foreach (var kvp in entries)
    {
      ObjectPoolRuntimeEntry entry = kvp.Value;
      for (int i = 0; i < entry.Size; i++)
      {
        // Renaming to the prefab name drops the (Clone) suffix Instantiate adds, so PoolObject
        // matches the instance to this entry and stores it deactivated.
        var newObj = Instantiate(entry.Prefab);
        newObj.name = entry.Prefab.name;
        DontDestroyOnLoad(newObj);
        PoolObject(newObj);
        populatedCount++;
      }
    }
    Populated = true;
  }

  private IEnumerator<float> DeferredPopulatePool()
  {
    const int startingValue = 100;

    Logger.Log("Populating object pool");
    // Limits how many instances are created before yielding; the limit starts at 100, and bValue
    // is updated with the frame's deltaTime after each yield.
    var bValue = new BalancingValue(startingValue, 0.066f, startingValue);
    foreach (var kvp in entries)
    {
      ObjectPoolRuntimeEntry entry = kvp.Value;
      // Reset per entry, so the limit counts within one entry; the leftovers of several entries
      // can share a frame.
      int populatedThisFrame = 0;
      for (int i = 0; i < entry.Size; i++)
      {
        var newObj = Instantiate(entry.Prefab);
        newObj.name = entry.Prefab.name;
        DontDestroyOnLoad(newObj);
        PoolObject(newObj);
        populatedCount++;
        populatedThisFrame++;
        if (populatedThisFrame >= bValue.Current)
        {
          populatedThisFrame = 0;
          yield return 0.0f;
          bValue.UpdateValue(Time.deltaTime);
        }
      }
    }
    Populated = true;
  }

  public GameObject GetObjectForType(string objectType, bool onlyPooled)
  {
    if (!entries.ContainsKey(objectType))
    {
      return null;
    }

    ObjectPoolRuntimeEntry entry = entries[objectType];
    GameObject result = null;
    if (entry.PooledCount > 0)
    {
      result = entry.Pop();
      // Unity's overloaded == also treats a destroyed pooled object as null, which this check
      // catches.
      if (result == null)
      {
        Debug.LogError("Null object for type: " + objectType);
        return null;
      }
      result.SetActive(true);
    }
    else if (!onlyPooled)
    {
      // Its _not_pooled name matches no entry, so passing it to PoolObject later destroys it
      // instead of pooling it.
      result = Instantiate(entry.Prefab);
      result.name += "_not_pooled";
    }
    return result;
  }

  public GameObject GetObjectForType(string objectType, bool onlyPooled, Vector3 position)
  {
    if (!entries.ContainsKey(objectType))
    {
      return null;
    }

    ObjectPoolRuntimeEntry entry = entries[objectType];
    GameObject result = null;
    if (entry.PooledCount > 0)
    {
      result = entry.Pop();
      result.transform.position = position;
      result.SetActive(true);
    }
    else if (!onlyPooled)
    {
      result = Instantiate(entry.Prefab, position, Quaternion.identity);
      result.name += "_not_pooled";
    }
    return result;
  }

  public void PoolObject(GameObject obj)
  {
    if (obj == null)
    {
      return;
    }
    // Names with no entry, such as _not_pooled instances, are destroyed rather than pooled.
    if (!entries.ContainsKey(obj.name))
    {
      Destroy(obj);
      return;
    }

    ObjectPoolRuntimeEntry entry = entries[obj.name];
    obj.SetActive(false);
    entry.Push(obj);
  }

  public void ReclaimAll()
  {
    foreach (var kvp in entries)
    {
      ObjectPoolRuntimeEntry entry = kvp.Value;
      // Runs backwards because each PoolObject call removes the object from UnpooledObjects
      // through Push.
      for (int i = entry.UnpooledObjects.Count - 1; i >= 0; i--)
      {
        PoolObject(entry.UnpooledObjects[i]);
      }
    }
  }
}
