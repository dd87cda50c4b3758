/*
 * After delay seconds, 1.7 by default, toggleOnOff flips the active state of each object in
 * Targets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnableDisable : MonoBehaviour {
	
    public List<GameObject> Targets = new List<GameObject>();

    public float delay = 1.7f;


    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void toggleOnOff()
    {
        StartCoroutine(ToggleOnOff());
    }

    /// <summary>
    /// Each call runs a separate coroutine. WaitForSeconds uses scaled time, so the wait gets
    /// longer when Time.timeScale is below 1.
    /// </summary>
    IEnumerator ToggleOnOff()
    {
        yield return new WaitForSeconds(delay);
        foreach (GameObject item in Targets)
        {
            if (!item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
    }
}
