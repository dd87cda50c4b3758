/*
 * Simple follow camera: each LateUpdate places this object above and behind target along the
 * target's own axes, then aims it at lookAtTarget.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
	
	public Transform target;
	public Transform lookAtTarget;

    private Vector3 targetPosition;

	public float distance;
	public float distanceUp;
    
	
	void Start ()
	{	
	}	
	                  
	
	void LateUpdate ()
	{
		// Example: distance 5 and distanceUp 2 give target + 2 × up − 5 × forward.
		targetPosition = target.position + (target.up * distanceUp) - (target.forward * distance);
       		
        transform.position = targetPosition;

		transform.LookAt( lookAtTarget );
	}
}
