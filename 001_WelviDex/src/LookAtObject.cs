/*
 * Turns this object to face target every frame. When objectIsACamera is set, it does this in
 * LateUpdate, after other Update movement.
 */
using UnityEngine;

public class LookAtObject : MonoBehaviour {

    public Transform target;

    public bool objectIsACamera;

	void Start () {
		
	}
	
	void Update () {
        if (!objectIsACamera)
            transform.LookAt(target);
	}

    private void LateUpdate()
    {
        if (objectIsACamera)
            transform.LookAt(target);
    }
}
