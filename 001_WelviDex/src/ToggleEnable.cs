using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Toggles the active state of the targets once when the player enters
/// </summary>

public class ToggleEnable : MonoBehaviour {
    public List<GameObject> Targets = new List<GameObject>();
    private bool activated = false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Flips every target once, on the first Player entry.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        // An empty Targets list leaves activated false, so later entries keep trying.
        if (other.tag == "Player" && !activated)
        {
            foreach(GameObject target in Targets)
            {
                // Each target is inverted individually, so mixed active states stay mixed but
                // swapped.
                if (!target.gameObject.activeSelf)
                {
                    target.gameObject.SetActive(true);
                    activated = true;
                }
                else 
                {
                    target.gameObject.SetActive(false);
                    activated = true;
                }
            }
        }
    }
}
