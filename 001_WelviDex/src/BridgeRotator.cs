/*
 * Watches two pillars each frame and, once both sit exactly at their template's rounded y angle,
 * snaps this object's rotation to zero a single time.
 */
using UnityEngine;

public class BridgeRotator : MonoBehaviour
{
	public GameObject pillar01, pillar02, rotationTemplate01, rotationTemplate02;
	bool rotated;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{		
		if (pillar01.transform.eulerAngles.y == Mathf.Round (rotationTemplate01.transform.eulerAngles.y))
		{			
			if (pillar02.transform.eulerAngles.y == Mathf.Round(rotationTemplate02.transform.eulerAngles.y) && !rotated)
			{	
				transform.eulerAngles = new Vector3(0,0,0);
				rotated = true;
			}
		}
	}
}
