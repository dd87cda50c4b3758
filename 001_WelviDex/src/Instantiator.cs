/*
 * Spawns copies of objectToInstantiate at this transform, in a mode chosen by two flags. With
 * energyBallInstantiator off, it spawns every frecuency seconds. With it on, an object tagged
 * energyBall that enters the trigger either causes a spawn, when energyBallSpliter is set and the
 * timer has passed frecuency, or is snapped to this transform.
 */
using UnityEngine;

public class Instantiator : MonoBehaviour {
    public GameObject objectToInstantiate;

    public float frecuency = 1f;
    private float timer;

    public bool energyBallInstantiator;
    public bool energyBallSpliter;
    private void Update()
    {
        if(!this.energyBallInstantiator)
        {
            // The timer resets to 0 after each spawn and drops any overshoot. For example, with
            // frecuency 1 at 60 fps, a spawn comes on the first frame after one second.
            this.timer += TimeManager.GlobalDeltaTime;
            if (this.timer > this.frecuency)
            {
                Instantiate(this.objectToInstantiate, this.transform.position, this.transform.rotation);
                this.timer = 0;
            }
        }
        else if(this.energyBallSpliter)
        {
            // The timer runs only when both flags are set. A ball arriving before frecuency has
            // passed takes the snap branch below instead of spawning.
            this.timer += TimeManager.GlobalDeltaTime;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(this.energyBallInstantiator)
        {
            if (other.tag == "energyBall")
            {
                if (this.energyBallSpliter && this.timer > this.frecuency)
                {
                    Instantiate(this.objectToInstantiate, this.transform.position, this.transform.rotation);
                    this.timer = 0;
                }
                else
                {
                    other.transform.position = this.transform.position;
                    other.transform.rotation = this.transform.rotation;
                    // The particle start rotation is set to this object's local yaw, converted to
                    // radians.
                    other.GetComponentInChildren<ParticleSystem>().startRotation = this.transform.localEulerAngles.y * Mathf.Deg2Rad;
                }
            }   
        }      
    }
}
