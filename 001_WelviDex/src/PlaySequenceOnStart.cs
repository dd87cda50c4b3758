/*
 * Empty component: Start and Update do nothing.
 */
using UnityEngine;

public class PlaySequenceOnStart : MonoBehaviour {
	void Start () {
	}
	void Update () {
	}
}
