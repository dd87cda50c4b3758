using UnityEngine;

public class StartVelocity : MonoBehaviour
{
	public float force = 10.0f;

	// Use this for initialization
	void Start () 
	{	
		Rigidbody rb = GetComponent <Rigidbody> ();

		// One push downward on the first frame, in the default force mode.
		rb.AddForce (Vector3.down*force);
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}
}
