/*
 * Lets the player, while inside this trigger, press joystick button 1 to swing the mover between
 * the from and to rotations. On entry it blends a button camera toward a destination view, and on
 * exit it blends it back toward the main camera. Each frame Update runs the camera blend, then the
 * press handling, then the rotation lerp. rotatingForward holds the direction: it is 2 before any
 * press, then alternates between 0 and 1.
 */
using UnityEngine;

public class LightPillarRotator : MonoBehaviour
{
    public float speed = 0.1f;
    public float cameraSpeed = 0.1f;

    public Transform from;
    public Transform to;
    public GameObject mover;

    public GameObject buttonCamera;
    public GameObject mainCamera;
    public GameObject cameraDestination;

    public float journey;
    public float cameraJourney;

    public bool rotating;
    public bool moveCamera;

    /// <summary>
    /// The value 2 means no press yet; the first press picks 0, so the first swing goes from "from"
    /// toward "to".
    /// </summary>
    public int rotatingForward = 2;

    bool playerInTrigger;

	// Use this for initialization
	void Start () 
    {
	}

	void OnTriggerEnter(Collider other)
	{
        if (other.tag == "Player")
        {
            playerInTrigger = true;
            buttonCamera.gameObject.SetActive(true);
            moveCamera = true;
        }
	}

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            playerInTrigger = false;
            moveCamera = false;
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
        CamerMove();

        if (moveCamera && cameraJourney < 1f)
        {
            cameraJourney += TimeManager.GlobalDeltaTime * cameraSpeed;
        }
        else if (!moveCamera)
        {
            if (cameraJourney > 0.0f)
            {
                cameraJourney -= TimeManager.GlobalDeltaTime * cameraSpeed;
            }
        }

        // Decrementing can carry cameraJourney below zero, for example 0.05 minus a 0.1 step gives
        // -0.05, and that hides the button camera. The lerps clamp the negative factor to 0.
        if (cameraJourney < 0f)
        {
            buttonCamera.gameObject.SetActive(false);
        }

        if (Input.GetKeyDown(KeyCode.Joystick1Button1) && !rotating && playerInTrigger)
        {            
            // A press restarts the journey, which can only happen after the previous swing has
            // finished and cleared rotating.
            journey = 0f;
            rotating = true;

            if (rotatingForward == 1)
            {
                rotatingForward = 0;
            }
            else if (rotatingForward == 0)
            {
                rotatingForward = 1;
            }
            else if (rotatingForward == 2)
            {
                rotatingForward = 0;
            }
        }

        if (rotatingForward == 1)
        {
            // The journey must exceed 1 before rotating clears, so with speed 0.1 a swing takes
            // about ten seconds of global delta time.
            if (journey > 1f)
            {
                rotating = false;
            }
            else
            {
                journey += TimeManager.GlobalDeltaTime * speed;
                // The journey advances at speed per second and the lerp factor is the journey, so
                // the rotation reaches its target when the journey passes 1.
                mover.transform.localRotation = Quaternion.Lerp(to.rotation, from.rotation, journey);       
            }      	
        }
        else if (rotatingForward == 0)
        {
            if (journey > 1f)
            {
                rotating = false;
            }
            else
            {
                journey += TimeManager.GlobalDeltaTime * speed;
                mover.transform.localRotation = Quaternion.Lerp(from.rotation, to.rotation, journey);        
            }      	
        }
	}


    void CamerMove()
    {
        // The camera blends from the main camera toward the destination by cameraJourney, which
        // advances at cameraSpeed per second.
        buttonCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, cameraDestination.transform.position, cameraJourney);
        buttonCamera.transform.rotation = Quaternion.Lerp(mainCamera.transform.rotation, cameraDestination.transform.rotation, cameraJourney);
    }
    
}
