/*
 * Each frame, every field point within range gets a velocity pointing at this object, with length
 * equal to distance times strength.
 */
using UnityEngine;

public class VectorFieldAttractor : MonoBehaviour {

	public VectorField field;

	public float range = 2.0f;
	public float strength = 1.0f;

	void Update () {

		if (field == null)
			return;
		
		foreach (VectorFieldPoint p in field.Points) {
			Vector3 direction = (transform.position - p.Point);

			if (direction.sqrMagnitude > range * range)
				continue;
			
			float d = direction.magnitude;

			direction.Normalize();
			
			// Normalizing and then multiplying by d restores the offset length, so a point 1.5
			// away with strength 2 gets speed 3.
			p.Velocity = direction * d * strength;
		}

	}
}
