/*
 * Starts a dialogue when a player enters the trigger. isRunning blocks restarts until the
 * dialogue's callback clears it; after that, entering again replays the dialogue.
 */
using UnityEngine;

public class GhostEvent : MonoBehaviour
{
    private bool isRunning;
    public DialoguerDialogues dialogue;

	public void Start()
	{
        this.isRunning = false;
	}

	public void OnTriggerEnter(Collider other)
    {
        var p = other.GetComponent<Player>();
        if (p != null && !this.isRunning)
        {
            Dialoguer.StartDialogue(this.dialogue, this.DialoguerCallback);
            this.isRunning = true;
        }

    }

    private void DialoguerCallback()
    {
        this.isRunning = false;
    }

    public void OnTriggerExit(Collider other)
    {
        var p = other.GetComponent<Player>();
        if (p != null)
        {
        }
    }
}
