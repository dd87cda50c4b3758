using UnityEngine;

/// <summary>
/// Contains only empty Start and Update methods.
/// </summary>
public class ToggleActivityOnAnimationEvent : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
