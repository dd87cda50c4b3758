/*
 * Copies Time.time into timer each frame. While T is held, time scale is set to
 * timeScaleWhileHoldingT; otherwise it is forced back to 1 every frame.
 */
using UnityEngine;

public class EditorTimer : MonoBehaviour {
    public float timer;
    public float timeScaleWhileHoldingT = 2f;
	private void Start () {
	    
	}
	private void Update () {
	    this.timer = Time.time;
        if(Input.GetKey(KeyCode.T))
        {
            Time.timeScale = this.timeScaleWhileHoldingT;
        }
        else
        {
            Time.timeScale = 1f;
        }
	}
}
