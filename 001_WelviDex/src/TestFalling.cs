/*
 * Each fixed step, switches this object between character controller movement and rigidbody
 * physics. With no ground within 0.05 below rayorg and a zero recorded velocity, it enables the
 * rigidbody and capsule; otherwise it restores the controller. Update samples the controller's
 * velocity into pv for that check.
 */
using UnityEngine;

public class TestFalling : MonoBehaviour
{
	RaycastHit hit;
	Ray ray;

	public CharacterController cc;
	public Rigidbody rb;
	public Vector3 pv;
	public CapsuleCollider capsule;
	public Transform rayorg;
	public GameObject tabort;

	// Use this for initialization
	void Start () 
	{
		cc = GetComponent<CharacterController> ();
		rb = GetComponent<Rigidbody> ();
		capsule = GetComponent<CapsuleCollider> ();
		rb.isKinematic = (true);

	}
	
	// Update is called once per frame
	void Update ()
	{		
		pv = cc.velocity;
	}

	void FixedUpdate ()
	{
		Debug.DrawRay (rayorg.position, Vector3.down);
		if (!Physics.Raycast (rayorg.position, Vector3.down, out hit, 0.05f) && pv == new Vector3 (0, 0, 0))
		{		
			rb.isKinematic = false;
			cc.enabled = false;
			capsule.enabled = true;
		}
		else
		{
			rb.isKinematic = true;
			cc.enabled = true;
			capsule.enabled = false;
		}	
		if (Input.GetKeyDown (KeyCode.H))
		{			
			rb.isKinematic = false;

			cc.enabled = false;
			capsule.enabled = true;
		}
	}
}
