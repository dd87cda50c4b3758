using UnityEngine;

public class RayCloudCast : MonoBehaviour {
	[SerializeField]
	private bool inCloud;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit hit;

		// Only a miss within 10 units clears inCloud; a hit on a collider not tagged "Cloud" keeps
		// the previous value.
		if (Physics.Raycast(transform.position, transform.forward, out hit, 10f))
		{
			if(hit.collider.tag == "Cloud")
			{
				inCloud = true;
			}
		}
		else
		{
			inCloud = false;
		}
	}
}
