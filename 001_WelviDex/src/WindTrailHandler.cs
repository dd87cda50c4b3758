/*
 * Keeps a fixed ring of trail slots around this object. When the spawnRate timer runs out and the
 * next slot is free, a pooled trail is placed at a random spot, rotated and parented to a shared
 * container. The timer then restarts with a random length. Each frame, live trails drift forward
 * with a wave until their lifetime ends. They then wait for their TrailRenderer to fade before
 * going back to the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using WelviDex.Extensions;
using MovementEffects;

public class WindTrailHandler : MonoBehaviour
{
	private TrailObject[] trails;

	public int maxTrails = 25;
	public float horizontalRadius = 500f;
	public float verticalRadius = 100f;
	public float speed = 2;
	public float lifeTime = 10;
	public float lifeTimeRandom = 2;
	public float waveLenghtMax = 0.02f;
	public float waveLenghtMin = 0.01f;
	public float magnitudeMax = 1;
	public float magnitudeMin = 0.1f;
	public float length = 50;
	public bool spawnInCapsule = true;
	public GameObject trailPrefab;
	public Timer spawnRate;
	public float spawnRateMin;
	public float spawnRateMax;
	public Vector3 direction;
	public bool useParentsRotation;
	public bool useObjectsRotation;

	/// <summary>
	/// Static and recreated in every Awake, so with several handlers all trails go under the
	/// container made last. DontDestroyOnLoad keeps it across scenes.
	/// </summary>
	private static GameObject containerObject;

	/// <summary>
	/// Advances only when its slot was free, so a slot still in use holds back spawning until it is
	/// pooled.
	/// </summary>
	private int spawnIndex;

	private void Awake()
	{
		containerObject = new GameObject("WindTrails");
		DontDestroyOnLoad(containerObject);

		spawnRate.Start();
		trails = new TrailObject[maxTrails];

		for (int i = 0; i < maxTrails; ++i)
		{
			trails[i] = new TrailObject();
		}

		// Here direction holds Euler angles rather than a direction vector.
		if (useObjectsRotation)
		{
			direction = transform.eulerAngles;
		}
	}

	private void Update()
	{
		if (spawnRate.IsDone())
		{
			var trail = trails[spawnIndex];
			if (!trail.Created)
			{
				spawnRate.Length = UnityEngine.Random.Range(spawnRateMin, spawnRateMax);
				spawnRate.Start();
				SpawnTrail(trail);

				// Mathf.Repeat wraps the index; with 25 slots, 24 goes back to 0.
				spawnIndex = (int)Mathf.Repeat(spawnIndex + 1, trails.Length);
			}
		}

		for(int i = 0; i < trails.Length; ++i)
		{
			var trail = trails[i];
			if (!trail.Created)
			{
				continue;
			}

			if (trail.LifeTime > Time.time)
			{
				if (!useParentsRotation)
				{
					UpdatePosition(trail);
					continue;
				}

				// A trail moves only while it is within 10 degrees of the parent's rotation; the
				// others stay still until their lifetime ends.
				if (Quaternion.Angle(trail.GameObject.transform.rotation, transform.parent.rotation) < 10f)
				{
					UpdatePosition(trail);
				}
			}
			else if (!trail.IsDoomImpending)
			{
				// IsDoomImpending keeps an expired trail from scheduling a second delete while the
				// first is waiting.
				trail.Delete();
			}
		}
	}

	private void UpdatePosition(TrailObject trail)
	{
		trail.TimeSinceBirth += TimeManager.GlobalDeltaTime;

		var forwardMove = trail.GameObject.transform.forward;
		Vector3 randomMove = Vector3.zero;

		// Vertical sway is a sine of amplitude Magnitude. Sideways sway is a cosine scaled by a
		// new random 0.1 to 0.3 each frame, so Magnitude 1 gives at most 0.3.
		randomMove.y += Mathf.Sin(trail.TimeSinceBirth * trail.Wavelength) * trail.Magnitude;
		randomMove.x += Mathf.Cos(trail.TimeSinceBirth * trail.Wavelength) * trail.Magnitude * UnityEngine.Random.Range(0.1f, 0.3f);

		trail.GameObject.transform.position += (forwardMove * (speed) + randomMove) * TimeManager.GlobalDeltaTime;
	}

	private void SpawnTrail(TrailObject trail)
	{
		var obj = Singleton<ObjectPool>.Instance.GetObjectForType(trailPrefab.name, true);
		// Update has already restarted the timer and moved on, so this slot just stays free.
		if(obj == null)
		{
			return;
		}

		trail.TimeSinceBirth = 0f;
		trail.RandomizeMagnitude(magnitudeMin, magnitudeMax);
		trail.RandomizeWavelength(waveLenghtMin, waveLenghtMax);
		// With lifeTime 10 and lifeTimeRandom 2, the trail expires 8 to 12 seconds from now.
		trail.RandomizeLifetime(lifeTime, lifeTimeRandom);
		trail.GameObject = obj;

		obj.transform.position = GetPosition();
		var rotation = GetRotation();
		// Parent or object rotation gives Euler angles; otherwise the value is a direction, and
		// LookRotation needs a non-zero vector, so a zero direction keeps the pooled object's
		// rotation.
		if (useParentsRotation || useObjectsRotation)
		{
			obj.transform.rotation = Quaternion.Euler(rotation);
		}
		else if (rotation != Vector3.zero)
		{
			obj.transform.rotation = Quaternion.LookRotation(rotation);
		}
		obj.transform.parent = containerObject.transform;

		trail.Created = true;
	}

	private Vector3 GetPosition()
	{
		Vector3 position = transform.position + UnityEngine.Random.insideUnitSphere * horizontalRadius;
		// y becomes an absolute height within ±verticalRadius, not an offset from this object.
		position.y = UnityEngine.Random.Range(-verticalRadius, verticalRadius);

		// A backward shift of up to length along this object's forward stretches the sphere into a
		// capsule.
		if (spawnInCapsule)
			position -= transform.TransformDirection(Vector3.forward * UnityEngine.Random.Range(0, length));

		return position;
	}

	private Vector3 GetRotation()
	{
		Vector3 rotation;
		
		if (useParentsRotation)
		{
			rotation = transform.parent.eulerAngles;
		}
		else
		{
			rotation = direction;
		}

		return rotation;
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(transform.position, horizontalRadius);
		DebugUtils.DrawGizmoArrow(transform.position, direction * horizontalRadius * 0.25f);

		if (spawnInCapsule)
		{
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere(transform.position - transform.TransformDirection(Vector3.forward * length), horizontalRadius);
		}
	}

	class TrailObject
	{
		private Timing timing;

		public TrailObject()
		{
			Created = false;
			IsDoomImpending = false;
		}

		public GameObject GameObject
		{
			get;
			set;
		}

		public float LifeTime
		{
			get;
			set;
		}

		public float Wavelength
		{
			get;
			set;
		}

		public float Magnitude
		{
			get;
			set;
		}

		public float TimeSinceBirth
		{
			get;
			set;
		}

		public bool Created
		{
			get;
			set;
		}

		public bool IsDoomImpending
		{
			get;
			set;
		}

		public void RandomizeWavelength(float min, float max)
		{
			Wavelength = UnityEngine.Random.Range(min, max);
		}

		public void RandomizeMagnitude(float min, float max)
		{
			Magnitude = UnityEngine.Random.Range(min, max);
		}

		public void RandomizeLifetime(float lifeTime, float offset)
		{
			var tempLifeTime = lifeTime + (UnityEngine.Random.Range(-offset, offset));
			LifeTime = Time.time + tempLifeTime;
		}

		public void Delete()
		{	
			if (GameObject == null)
			{
				return;
			}

			// Waiting the TrailRenderer's time lets the tail fade before pooling; without a
			// renderer the delay is zero.
			var trail = GameObject.GetComponent<TrailRenderer>();

			// Get a timer instance
			timing = GameObject.GetOrAddComponent<Timing>();
			
			// Check for trail duration
			var delay = trail != null ? trail.time : 0f;
			timing.RunCoroutineOnInstance(DelayedDelete(delay));

			IsDoomImpending = true;
		}
		
		private IEnumerator<float> DelayedDelete(float delay)
		{
			yield return timing.WaitForSecondsOnInstance(delay);
			DoDelete();
		}

		/// <summary>
		/// Clearing both flags frees the slot for Update to refill.
		/// </summary>
		private void DoDelete()
		{
			Singleton<ObjectPool>.Instance.PoolObject(GameObject);
			IsDoomImpending = false;
			Created = false;
		}
	}
}
