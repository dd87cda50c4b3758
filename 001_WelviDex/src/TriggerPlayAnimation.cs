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
            // startTimer is never cleared, so without destroyObject Play is called again every
            // frame once the delay has passed.
            if (this.timer > this.delayTime)
            {
                this.animationObject.Play();
                if (this.destroyObject)
                {
                    Destroy(this.gameObject);
                }
            }
        }
	}

    /// <summary>
    /// Only colliders tagged Player start the timer or play the clip.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (this.delay)
            {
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
