/*
 * Moves the object along direction at speed units per second, using TimeManager.GlobalDeltaTime,
 * in local or world space.
 */
using UnityEngine;

public class MoveObject : MonoBehaviour {
    public Vector3 direction;
    public float speed;
    public bool isDirectionLocal;
	void Start () {
		
	}
	// Update is called once per frame
	void Update () {
        if(isDirectionLocal)
        {
            // direction is normalized, so only its heading counts and its length has no effect; a
            // zero vector gives no movement.
            transform.localPosition += (direction.normalized * speed) * TimeManager.GlobalDeltaTime;
        }
        else
        {
            transform.position += (direction.normalized * speed) * TimeManager.GlobalDeltaTime;
        }
       
	}
}
