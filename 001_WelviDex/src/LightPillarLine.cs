/*
 * Draws the line renderer from this object to whatever its forward ray hits, and puts the point
 * light just short of that point.
 */
using UnityEngine;

public class LightPillarLine : MonoBehaviour
{
	Vector3 margin;

	[SerializeField]
	Light pointLight;

	[SerializeField]
	LineRenderer lightLine;
	
	// Use this for initialization
	void Start () 
	{			
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!transform.hasChanged)
		{
			return;
		}

		RaycastHit hit;

		Vector3 forward = transform.TransformDirection (Vector3.forward);

		if (Physics.Raycast (transform.position, forward, out hit))
		{
			lightLine.SetPosition (0, transform.position);
			lightLine.SetPosition (1, hit.point);
			// The light is pulled back 0.1 units along the ray, toward this object.
			pointLight.transform.position = hit.point + transform.TransformDirection (Vector3.forward*(-0.1f));
		}
	}
}
