/*
 * Fills a square area with pooled objects placed by Poisson-disc sampling. It spawns them all at
 * Start, and re-queues each spot when its object is recycled. Queued spots refill one per
 * respawnDelay, but only while the player is outside a trigger sphere of radius respawnRange.
 * Circular mode drops any sample outside the inscribed circle, and every spawn is snapped to the
 * ground by a downward raycast.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using WelviDex.Extensions;
using WelviDex.Logger;

public class Spawner : MonoBehaviour
{
	public enum PlacingMode
	{
		Square,
		Circular
	}

	[SerializeField]
	private float
		respawnDelay = 0.1f;

	[SerializeField]
	private PlacingMode
		placingMode = PlacingMode.Square;

	[SerializeField]
	private LayerMask
		spawningMask = ~0;

	[SerializeField]
	private float
		size = 1f;

	// min distance between spawns, higher number means less spawned
	[SerializeField]
	private float
		spacing = 1f;

	[SerializeField]
	private WeightedPooledPrefab[]
		prefabs;

	[SerializeField]
	private float
		respawnRange = 10f;

	/// <summary>
	/// Offsets the transform by half the size on X and Z, so samples in [0, size] end up centred on
	/// the spawner. For example, size 4 shifts the origin by (-2, 0, -2).
	/// </summary>
	private Vector3 SampleCenter {
		get { return transform.position - new Vector3 (size * 0.5f, 0, size * 0.5f); }
	}

	private Queue<Vector3> spawnQueue;

	private float lastRespawn;

	/// <summary>
	/// Starts false, so no respawns happen until the player has left the sphere at least once.
	/// </summary>
	private bool canRespawn;

	// Use this for initialization
	private void Start ()
	{
		spawnQueue = new Queue<Vector3> ();
		var sampler = new PoissonDiscSampler (size, size, spacing);
		foreach (var sample in sampler.Samples()) {
			QueueSpawn (SampleCenter + new Vector3 (sample.x, 0, sample.y));
		}
		// The trigger sphere tells when the player is near, and Unity's layer 2 keeps it from
		// being hit by raycasts.
		var sphere = gameObject.AddComponent<SphereCollider> ();
		sphere.radius = respawnRange;
		sphere.isTrigger = true;
		gameObject.layer = 2;
		// The first fill ignores respawnDelay and the player's position.
		ProcessAll ();
	}

	public void Update ()
	{
		if (!canRespawn) {
			return;
		}
		Process ();
	}

	private void Process ()
	{
		if (spawnQueue.Count <= 0) {
			return;
		}
		// Dequeues at most one spot per frame, once respawnDelay has passed since the last
		// successful spawn.
		if (Time.time > lastRespawn + respawnDelay) {
			Spawn (spawnQueue.Dequeue ());
		}
	}

	private void ProcessAll ()
	{
		if (spawnQueue.Count == 0) {
			return;
		}
		do {
			Spawn (spawnQueue.Dequeue ());
		} while (spawnQueue.Count > 0);
	}

	public void QueueSpawn (Vector3 pos)
	{
		spawnQueue.Enqueue (pos);
	}

	private Vector3 GetSpawnSpawnPosition (Vector3 basePos)
	{
		RaycastHit hit;
		// Casts down from 2 units above the sample. If nothing in spawningMask is hit, the
		// unsnapped position is used.
		if (Physics.Raycast (basePos + (Vector3.up * 2), Vector3.down, out hit, float.MaxValue, spawningMask)) {
			return hit.point;
		}
		return basePos;
	}

	private void Spawn (Vector3 worldPos)
	{
		// Rejects samples farther than size/2 from the centre. With size 4, a sample 2.5 units
		// away is dropped for good, since it is not re-queued.
		if (placingMode == PlacingMode.Circular && Vector3.Distance (worldPos, transform.position) > size * 0.5f) {
			return;
		}

		var realPos = GetSpawnSpawnPosition (worldPos);

		// Weights are truncated to int, so 1.9 counts as 1 and anything below 1 counts as 0.
		string pooledPrefab = prefabs.ChooseWeighted (wp => (int)wp.Weight).PooledPrefabName;
		GameObject obj = Singleton<ObjectPool>.Instance.GetObjectForType (pooledPrefab, false);
		if (obj != null) {
			obj.transform.position = realPos;
			var spawnedObject = obj.GetOrAddComponent<SpawnedObject> ();
			spawnedObject.OnRecycle += OnObjectRecycled;
			spawnedObject.Origin = realPos;

			// Spawn time is recorded only when the pool returned an object.
			lastRespawn = Time.time;
		}
	}

	public void OnTriggerEnter (Collider other)
	{
		Player p = other.GetComponent<Player> ();
		if (p != null) {
			canRespawn = false;
		}
	}

	public void OnTriggerExit (Collider other)
	{
		Player p = other.GetComponent<Player> ();
		if (p != null) {
			canRespawn = true;
		}
	}

	private void OnObjectRecycled (SpawnedObject spawnedObject)
	{
		QueueSpawn (spawnedObject.Origin);
	}

	/// <summary>
	/// Keeps size at least 1, and spacing and respawnRange at least 0.1, whenever values are edited
	/// in the inspector.
	/// </summary>
	public void OnValidate ()
	{
		if (size < 1f) {
			size = 1f;
		}
		if (spacing < 0.1f) {
			spacing = 0.1f;
		}
		if (respawnRange < 0.1f) {
			respawnRange = 0.1f;
		}
	}
}
