/*
 * When the player enters this trigger and the key object is inactive, sets both doors to their
 * configured euler rotations.
 */
using UnityEngine;

public class KeyDoorOpen : MonoBehaviour
{
	public GameObject door01;
	public GameObject door02;

	public GameObject keySymbol;
	public GameObject key;

	public Vector3 door01NewRotation;
	public Vector3 door02NewRotation;

	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{	
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			// Entering while the key object is still active does nothing.
			if (key.activeSelf == false)
			{
				door01.transform.eulerAngles = door01NewRotation;
				door02.transform.eulerAngles = door02NewRotation;
			}
		}
	}
}
