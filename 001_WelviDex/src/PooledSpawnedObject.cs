/*
 * Runs the base recycle event, then returns the object to the shared pool.
 */
using UnityEngine;

public class PooledSpawnedObject : SpawnedObject
{
	public override void Recycle ()
	{
		DispatchOnRecycle ();

		Singleton<ObjectPool>.Instance.PoolObject (gameObject);
	}
}
