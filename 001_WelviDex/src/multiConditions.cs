/*
 * Counts Triggered calls and, at numberOfTriggers, sets both doors to their target rotations. A
 * god-door trigger also adds one to the godDoors component's count and flips the active state of
 * each listed object.
 */
using UnityEngine;
using WelviDex.Extensions;

public class multiConditions : MonoBehaviour {

	public GameObject[] objectList;
	public bool godDoorTrigger = false;

	public multiConditions multCon;
	public GameObject godDoors;
	public GameObject door01;
	public GameObject door02;
	public Vector3 door01rotation;
	public Vector3 door02rotation;
	public int value;
	public int numberOfTriggers = 3;

	// Use this for initialization
	void Start () {
		// GetOrAddComponent makes sure godDoors has a multiConditions to receive the extra count.
		multCon = godDoors.GetOrAddComponent<multiConditions> ();
	}

	// Update is called once per frame
	void Update () {
		// Once the threshold is reached, the doors are set again and the component is destroyed.
		// With the default of 3, this happens after the third call.
		if (value >= numberOfTriggers)
		{
            door01.transform.eulerAngles = door01rotation;
            door02.transform.eulerAngles = door02rotation;
            Destroy (this.gameObject.GetComponent<multiConditions>());
		}
	}

	public void Triggered()
	{
		value++;

		if (value >= numberOfTriggers)
		{

			if (godDoorTrigger == true) 
			{
				multCon.value++;

				foreach(GameObject obj in objectList)
				{ 
					if (obj.activeSelf)
					{
						obj.SetActive(false);
					}
					else
					{
						obj.SetActive(true);
					}
				}
			}

			door01.transform.eulerAngles = door01rotation;
			door02.transform.eulerAngles = door02rotation;

			
		}
	}
}
