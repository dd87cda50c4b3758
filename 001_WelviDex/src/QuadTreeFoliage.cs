/*
 * Stands for one foliage placement in the quad tree and spawns or returns its pooled instance.
 * Activate and Inactivate queue Spawn or Despawn on Unity's main thread through the dispatcher.
 * The spawned flag makes repeated calls do nothing.
 */
using UnityEngine;

public class QuadTreeFoliage : IQuadTreeObject
{
	private Bounds bounds;
	private Quaternion rotation;
	private Vector3 scale;

	private string prefab;

	private bool spawned;

	private GameObject instance;

	public QuadTreeFoliage(Bounds bounds, string prefab, Quaternion rotation, Vector3 scale)
	{
		this.bounds = bounds;
		this.prefab = prefab;
		this.rotation = rotation;
		this.scale = scale;
	}

	public Bounds Bounds
	{
		get
		{
			return bounds;
		}
	}

	public string Prefab
	{
		get
		{
			return prefab;
		}
	}

	public bool IsSpawned
	{
		get
		{
			return spawned;
		}
	}

	public void Activate()
	{
		UnityThreadHelper.Dispatcher.Dispatch(Spawn);
	}

	public void Inactivate()
	{
		UnityThreadHelper.Dispatcher.Dispatch(Despawn);
	}

	public void Spawn()
	{
		if (spawned)
		{
			return;
		}

		instance = Singleton<ObjectPool>.Instance.GetObjectForType(Prefab, true);
		if (instance != null)
		{
			// Unparenting first makes the position, rotation and scale below world-space values.
			instance.transform.parent = null;
			instance.transform.position = bounds.center;
			instance.transform.rotation = rotation;
			instance.transform.localScale = scale;
		}

		spawned = true;
	}

	public void Despawn()
	{
		if (!spawned)
		{
			return;
		}

		Singleton<ObjectPool>.Instance.PoolObject(instance);
		spawned = false;
	}
}
