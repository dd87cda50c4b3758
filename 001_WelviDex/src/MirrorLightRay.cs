using UnityEngine;

public class MirrorLightRay : MonoBehaviour
{
	RaycastHit hit;
	
	public Light pointLight;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Physics.Raycast (transform.position, transform.forward, out hit))
		{			
			// The light is placed 2 units back from the hit point along this object's forward
			// direction.
			pointLight.transform.position = hit.point - (transform.forward*2);
		}
	}
}
