/*
 * When triggerObject itself enters the trigger, sends message to receiver through SendMessage.
 * With deactivateOnHit set, this happens only once.
 */
using UnityEngine;

public class TriggerSendMessage : MonoBehaviour {

    [SerializeField]
    private GameObject triggerObject;
    [SerializeField]
    private GameObject receiver;
    [SerializeField]
    private string message;
    [SerializeField]
    private bool deactivateOnHit = true;

    /// <summary>
    /// Not serialized, so it starts true for each new component; nothing here sets it back to true
    /// after a hit.
    /// </summary>
    private bool active = true;

    void OnTriggerEnter (Collider col)
    {
        if (this.active && col.gameObject == this.triggerObject)
        {
            this.receiver.SendMessage(this.message);
            if (this.deactivateOnHit)
            {
                this.active = false;
            }
        }
    }
	
}
