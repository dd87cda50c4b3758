/*
 * Moves a chain between its start position and start plus distance, following the state of a
 * PushDoor. It advances while the door is pushing and has not reached its end, and retreats while
 * the door is between its endpoints.
 */
using UnityEngine;

public class movingChain : MonoBehaviour
{
    public PushDoor pushDoorScript;
    public GameObject pushDoor;
    public Vector3 distance;
    Vector3 endpos;
    Vector3 startPos;
    float timer = 0;
    bool pushing = false;
    public float forwardSpeed = 1f;
    public float backSpeed = 1f;


    // Use this for initialization
    void Start()
    {
        // This replaces any inspector value with the PushDoor component on pushDoor.
        pushDoorScript = pushDoor.GetComponent<PushDoor>();
        startPos = transform.position;
        endpos = startPos + distance;
    }

    // Update is called once per frame
    void Update()
    {
        //if button pressed and chain hasn't reached push door endpos
        if (pushDoorScript.pushing && pushDoor.transform.position != pushDoorScript.endPos)
        {
            timer += TimeManager.GlobalDeltaTime * forwardSpeed;
            transform.position = Vector3.Lerp(startPos, endpos, timer);

            // Vector3 equality is approximate, so arriving counts once Lerp clamps at the end
            // point. Resetting the timer to 0 makes the next forward frame start again from
            // startPos.
            if (transform.position == endpos)
            {
                timer = 0;
            }

            
        }
        else if (pushDoor.transform.position != pushDoorScript.startPos && pushDoor.transform.position != pushDoorScript.endPos)
        {
            timer -= TimeManager.GlobalDeltaTime * backSpeed;
            transform.position = Vector3.Lerp(startPos, endpos, timer);
            // Setting the timer to 1 makes the next retreating frame continue from endpos.
            if (transform.position == startPos)
            {
                timer = 1;
            }
        }
        
    }



}
