/*
 * A one-shot trigger volume. Awake forces the collider to act as a trigger and registers Interact
 * and Cancel with the interaction. Interact removes itself from the last collection, fires
 * onTrigger, then disables the collider.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
[SelectionBase]
[RequireComponent(typeof(Collider))]
public class SimpleTrigger : InteractableTrigger
{
    private Collider trigger;

    [SerializeField]
    private UnityEvent onTrigger;

    protected override void Awake()
    {
        trigger = GetComponent<Collider>();
        trigger.isTrigger = true;

        Interaction.AddUpdateAction(Interact);
        Interaction.AddCancelAction(Cancel);
    }

    public override void Interact()
    {
        RemoveInteract(lastCollection);
        onTrigger.Invoke();
        MakeUnavailable();
    }

    public override void MakeAvailable()
    {
        trigger.enabled = true;
    }

    public override void MakeUnavailable()
    {
        trigger.enabled = false;
    }
}
