/*
 * Counts the trigger colliders tagged Cloud that currently overlap this object, adding one on
 * enter and removing one on exit.
 */
using UnityEngine;

public class Sensor : MonoBehaviour {
	public int colliders;

	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Cloud"){
			colliders += 1; 
		}
	}

	void OnTriggerExit(Collider other){
		if(other.gameObject.tag == "Cloud"){
			colliders -= 1; 
		}
	}
}
