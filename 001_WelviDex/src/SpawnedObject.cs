/*
 * Base for spawned objects, announcing recycling to listeners before destroying itself.
 */
using System;
using UnityEngine;

public class SpawnedObject : MonoBehaviour
{
	/// <summary>
	/// The position recorded at spawn, so listeners can respawn at the same spot.
	/// </summary>
	public Vector3 Origin { get; set; }

	public virtual void Recycle ()
	{
		DispatchOnRecycle ();
		Destroy (gameObject);
	}

	protected void DispatchOnRecycle ()
	{
		if (OnRecycle != null) {
			OnRecycle (this);
		}
	}

	public event Action<SpawnedObject> OnRecycle;
}
