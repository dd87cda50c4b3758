/*
 * Spins the object around its local up axis at speed degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {
    public float speed = 10f;
	void Update () {
        this.transform.Rotate(Vector3.up * this.speed * TimeManager.GlobalDeltaTime);
	}
}
