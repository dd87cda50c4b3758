using UnityEngine;

/// <summary>
/// This class can be used as a marker/component definition to easily
/// specify that an object is to be destroyed when <see cref="CleanUtility"/> 
/// is invoked in a scene.
/// </summary>
public class CleanupObject : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
