/*
 * Each frame eases every point's velocity toward pullTowards. Points whose velocity is exactly
 * Vector3.down are left unchanged.
 */
using UnityEngine;

[RequireComponent(typeof(VectorField))]
public class VectorFieldTimeAffector : MonoBehaviour {

	public float speed = 1.0f;
	public Vector3 pullTowards;

	
	private VectorField field;

	
	void Awake () {

		field = GetComponent<VectorField>();

	}


	void Update () {

		foreach (VectorFieldPoint p in field.Points) {
			if (p.Velocity != Vector3.down) {
				// With speed 1 and delta 0.02, each frame closes 2% of the remaining gap.
				p.Velocity = Vector3.Lerp(p.Velocity, pullTowards, TimeManager.GlobalDeltaTime * speed);
			}
		}

	}
}
