/*
 * While the player stands in the trigger, a joystick button 1 press hides the pillar and destroys
 * this object. With touchToActivate set, simply being inside does the same.
 */
using UnityEngine;

public class PillarDestroyer : MonoBehaviour
{
	public GameObject pillar;
	bool triggered;
	public bool touchToActivate;
	
	// Update is called once per frame
	void Update () 
	{
	    if (triggered && Input.GetKeyDown (KeyCode.Joystick1Button1) || triggered && touchToActivate)
		{
			pillar.SetActive(false);
			Destroy(this.gameObject);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player")
		{
			triggered = true;
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if (other.tag == "Player")
		{
			triggered = false;
		}	
	}
}
