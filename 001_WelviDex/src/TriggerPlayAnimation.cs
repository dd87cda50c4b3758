/*
 * Plays animationObject when an object tagged Player enters the trigger, either at once or after
 * delayTime seconds when delay is set. Afterwards it can destroy this GameObject. The delay is
 * timed in Update with TimeManager.GlobalDeltaTime while startTimer is set.
 */
using UnityEngine;

public class TriggerPlayAnimation : MonoBehaviour
{
    public Animation animationObject;
    [SerializeField]
    private bool delay;
    [SerializeField]
    private bool destroyObject;
    private bool startTimer;
    [SerializeField]
    private float delayTime;
    private float timer;
	void Start () {
	    
	}
	void Update () {
        if (this.startTimer)
        {
            this.timer += TimeManager.GlobalDeltaTime;
            // startTimer is cleared once the delay has passed, so Play is called only once
            // per trigger.
            if (this.timer > this.delayTime)
            {
                this.startTimer = false;
                this.timer = 0f;
                this.animationObject.Play();
                if (this.destroyObject)
                {
                    // Destroy takes effect at the end of the frame, after Play has already been
                    // called.
                    Destroy(this.gameObject);
                }
            }
        }
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (this.delay)
            {
                // The timer is not reset here, so a second entry during the wait does not lengthen
                // the delay.
                this.startTimer = true;
            }
            else
            {
                this.animationObject.Play();
                if (this.destroyObject)
                {
                    Destroy(this.gameObject);
                }
            }
        }
    }
}
