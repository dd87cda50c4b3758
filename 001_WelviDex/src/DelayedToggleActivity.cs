/*
 * Each call to ToggleActivity flips the active state of every object in objectList once, after
 * delay seconds.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using UnityEngine;

public class DelayedToggleActivity : MonoBehaviour {
    public GameObject[] objectList;
    [SerializeField]
    private float delay;
    public void ToggleActivity()
    {
        // Each call starts its own coroutine, so two calls within the delay flip each object
        // twice.
        StartCoroutine(this.Chain(new IEnumerator[]
    {
            Extensions.Wait(delay),
            Extensions.Action(() => this.ToggleLoop())
    }));
    }
    private void ToggleLoop()
    {
        foreach(var obj in this.objectList)
        {
            if(obj.activeSelf)
            {
                obj.SetActive(false);
            }
            else
            {
                obj.SetActive(true);
            }
        }
    }
}
