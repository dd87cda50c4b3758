/*
 * Turns on the Rotate component of each assigned rotator when ActivateRotators runs, and skips
 * entries without one.
 */
using UnityEngine;

public class CogRoomRotaionActivator : MonoBehaviour
{
	[SerializeField] private GameObject[] rotators;
	void Start ()
	{
		
	}

	void Update ()
	{
	
	}

	public void ActivateRotators()
	{
		foreach(GameObject rots in rotators)
		{
			Rotate rot = rots.GetComponent<Rotate>();

			if(rot != null)
				rot.enabled = true;
		}
	}
}
