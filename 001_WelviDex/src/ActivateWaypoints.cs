using UnityEngine;

public class ActivateWaypoints : MonoBehaviour
{
    public Light pointLight;

    private float iniIntensity;

    private bool turnOn;

    // Use this for initialization
    private void Start()
    {
        // Keep the authored intensity, then start with the light dark.
        iniIntensity = pointLight.intensity;
        pointLight.intensity = 0;
    }

    // Update is called once per frame
    private void Update()
    {
        if (turnOn)
        {
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
        }
    }
}
