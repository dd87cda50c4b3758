/*
 * Spins this object about its up axis at forwardSpeed degrees per second while the door is being
 * pushed and is not yet at its end. Otherwise it spins at backSpeed while the door sits between
 * its ends.
 */
using UnityEngine;

public class PushDoorRotators : MonoBehaviour
{
    public PushDoor pushDoorScript;
    public GameObject pushDoor;

    public float forwardSpeed = 4f, backSpeed = 1f;

	// Use this for initialization
	void Start () 
    {
        pushDoorScript = pushDoor.GetComponent<PushDoor>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (pushDoorScript.pushing && pushDoor.transform.position != pushDoorScript.endPos)
        {
            transform.Rotate(Vector3.up * forwardSpeed * TimeManager.GlobalDeltaTime);
        }
        else if (pushDoor.transform.position != pushDoorScript.startPos && pushDoor.transform.position != pushDoorScript.endPos)
        {
            transform.Rotate(Vector3.up * backSpeed * TimeManager.GlobalDeltaTime);
        }
	}
}
