/*
 * When a collider carrying a Player enters, asks the Tutorial singleton to start the configured
 * part, which it ignores if busy or already done.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour {

	public Tutorial.TutorialPart part;

	public void OnTriggerEnter(Collider other) {
		Player player = other.GetComponent<Player>();
		if (player != null) {
			// start objective
			Tutorial.Instance.StartObjective(part);
		}
	}
	
}
