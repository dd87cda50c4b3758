/*
 * MonoBehaviour with empty Start and Update methods, so it adds no behaviour to its GameObject.
 */
using UnityEngine;

public class ClearAchievement : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	}
}
