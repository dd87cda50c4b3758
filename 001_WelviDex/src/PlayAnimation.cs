/*
 * PlayAnim plays this object's legacy Animation component after delay seconds, using a coroutine.
 */
using System.Collections;
using UnityEngine;

public class PlayAnimation : MonoBehaviour {

    public float delay;

    public void PlayAnim()
    {
        StartCoroutine(this.OpenDoorWithDelay(this.delay));
    }

    private IEnumerator OpenDoorWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        this.GetComponent<Animation>().Play();
    }
}
