/*
 * Forwards adding and removing an interaction to another BaseInteraction, so a trigger on this
 * object can offer the other object's interaction. The relayed instance, not this one, records the
 * interacting object and the collection.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

[Serializable]
public sealed class RelayInteraction : BaseInteraction
{
    // VARIABLES ---------------------------------------------------------------

    [UsedImplicitly]
    [SerializeField]
    private BaseInteraction relayedInteraction;

    // METHODS -----------------------------------------------------------------

    public override bool AddInteract(Interactions.IInteractableCollection collection,
        GameObject interactingWith)
    {
        // With nothing to relay to, nothing is added and false is returned.
        if (this.relayedInteraction != null)
        {
            return this.relayedInteraction.AddInteract(collection, interactingWith);
        }
        return false;
    }

    public override bool RemoveInteract(Interactions.IInteractableCollection collection)
    {
        if (this.relayedInteraction != null)
        {
            return this.relayedInteraction.RemoveInteract(collection);
        }
        return false;
    }
}
