/*
 * Declares a component whose Start and Update methods have empty bodies.
 */
using UnityEngine;

public class WestTempleDoorSound : MonoBehaviour {
	private void Start () {
		
	}
	
	private void Update () {
		
	}
}
