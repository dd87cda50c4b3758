using UnityEngine;

public class activationPillars : MonoBehaviour {

	public GameObject[] pillars;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown("h"))
		{
			Debug.Log(pillars.Length);
		}

		// Stays true only if every pillar is inactive, so an empty array also counts as destroyed
		// and removes this object on its first frame.
		bool pillarsDestroyed = true;

		for (int x = 0; x < pillars.Length; x++)
		{
			GameObject pillar = pillars[x];
			
			if (pillar.activeSelf)
			{
				pillarsDestroyed = false;
				break;
			}
		}

		// Destroying the whole GameObject also removes this script, so the check stops once all
		// pillars are gone.
		if (pillarsDestroyed)
		{
			Destroy(this.gameObject);
		}
	}
}
