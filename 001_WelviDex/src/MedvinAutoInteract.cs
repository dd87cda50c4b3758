/*
 * Waits once for the assigned NPC to finish speaking, then enables its trigger collider and
 * destroys a blocking object.
 */
using UnityEngine;

public class MedvinAutoInteract : MonoBehaviour
{
    [SerializeField]
    private AbstractNPC medvin = default;

    [SerializeField] 
    private Collider npcTrigger = default;

    [SerializeField]
    private GameObject colliderBlock = default;

	private void Start ()
	{
		if (medvin != null)
		{
			medvin.OnFinishedSpeaking += OnFinishedSpeaking;
		}
	}

	private void OnFinishedSpeaking(AbstractNPC abstractNpc)
	{
	    // Unsubscribes first so this runs only once.
	    medvin.OnFinishedSpeaking -= OnFinishedSpeaking;
        npcTrigger.enabled = true;
        Destroy(colliderBlock);
	}
}
