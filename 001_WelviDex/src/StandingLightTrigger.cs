using UnityEngine;

public class StandingLightTrigger : MonoBehaviour {

    public Material materialWhenActivated;
    public GameObject lightOne;
    public GameObject lightTwo;
    public Light pointlightOne;
    public Light pointlightTwo;
    /// <summary>
    /// Point lights start hidden and are only ever switched on here, never off again.
    /// </summary>
    void Start()
    {
        //Hide the lights when the game starts
        if (pointlightOne != null)
        {
            pointlightOne.gameObject.SetActive(false);
        }
        if (pointlightTwo != null)
        {
            pointlightTwo.gameObject.SetActive(false);
        }
    }

	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnTriggerEnter(Collider other)
    {
        // Each light pair is guarded only by lightOne or lightTwo; a null point light alongside an
        // assigned renderer object throws on entry.
        if(other.tag == "Player")
        {
            //When the player is within the collider of the object change the inverted 
            //key tip material to being activated
            //toggle the lights on
            if (lightOne != null)
            {
                // Assigning Renderer.material creates an instance for this renderer, leaving other
                // objects sharing the material unchanged.
                lightOne.GetComponent<Renderer>().material = materialWhenActivated;
                pointlightOne.gameObject.SetActive(true);
            }
            if (lightTwo != null)
            {
                lightTwo.GetComponent<Renderer>().material = materialWhenActivated;
                pointlightTwo.gameObject.SetActive(true);
            }
        }
    }
}
