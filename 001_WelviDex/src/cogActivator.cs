/*
 * Once CogEnable is called, moves the object back and forth between its start position and start
 * plus distance.
 */
using UnityEngine;

public class cogActivator : MonoBehaviour
{
    bool activatePiston = false;
    float timer = 0f;
    public Vector3 distance;
    Vector3 startPos;
    Vector3 endPos;
    public float speed = 1f;
    bool forward = true;


    // Use this for initialization
    void Start()
    {
        startPos = this.transform.position;
        endPos = startPos + distance;

    }

    // Update is called once per frame
    void Update()
    {
        if (activatePiston == true)
        {
            // At speed 1, each leg lasts about one second.
            timer += TimeManager.GlobalDeltaTime * speed;

            if (forward == true)
            {
                // Lerp clamps t, so the frame where the timer overshoots 1 holds the end point
                // before the direction flips and the timer restarts at 0.
                this.transform.position = Vector3.Lerp(startPos, endPos, timer);
                if (timer > 1)
                {
                    forward = false;
                    timer = 0;
                }
            }
            else
            {
                this.transform.position = Vector3.Lerp(endPos, startPos, timer);
                if (timer > 1)
                {
                    forward = true;
                    timer = 0;
                }
            }
        }
    }

    /// <summary>
    /// Nothing shown clears this flag, so once started the motion continues.
    /// </summary>
    public void CogEnable()
    {
        activatePiston = true;
    }

}
