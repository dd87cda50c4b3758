using System;
using WelviDex.Extensions;
using Interactions;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Manages a single serialized Interaction and registers it with the player's collection while the
/// player is inside the trigger.
/// </summary>
[Serializable]
public abstract class BaseInteraction : MonoBehaviour
{
    // VARIABLES ---------------------------------------------------------------

    [UsedImplicitly]
    [SerializeField]
    private Interaction interaction;
    /// <summary>
    /// These are only set when an add succeeds and are cleared on trigger exit; HasValidInteract
    /// depends on them.
    /// </summary>
    private GameObject interactingWithGameObject;
    private Transform interactingWithTransform;
    /// <summary>
    /// Remembered so the interaction can be removed and re-added around a dialogue without the
    /// player re-entering the trigger.
    /// </summary>
    protected IInteractableCollection lastCollection;

    // PROPERTIES --------------------------------------------------------------

    /// <summary>
    ///     Gets a reference to the <see cref="Interaction" /> struct that this
    ///     class uses to actually handle interactions.
    /// </summary>
    public Interaction Interaction
    {
        get
        {
            return this.interaction;
        }
    }

    /// <summary>
    ///     Gets a reference to the GameObject this instance is interacting with
    ///     or is just interacting with.
    /// </summary>
    public GameObject InteractingWithGameObject
    {
        get
        {
            return this.interactingWithGameObject;
        }
    }

    /// <summary>
    ///     Gets a reference to the Transform that this instance is interacting with
    ///     or is just interacting with.
    /// </summary>
    public Transform InteractingWithTransform
    {
        get
        {
            return this.interactingWithTransform;
        }
    }


    protected bool HasValidInteract
    {
        get
        {
            return this.InteractingWithTransform != null;
        }
    }

    // METHODS -----------------------------------------------------------------

    /// <summary>
    ///     Cancels any current interaction.
    /// </summary>
    public virtual void Cancel()
    {
    }

    /// <summary>
    ///     Interacts with the entity this instance represents.
    /// </summary>
    public virtual void Interact()
    {
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
        Player player = other.GetComponent<Player>();

        if (player != null)
        {
            AddInteract(player.Interacts, player.gameObject);
        }
    }

    protected virtual void OnTriggerStay(Collider other)
    {
    }

    protected virtual void OnTriggerExit(Collider other)
    {
        Player player = other.GetComponent<Player>();

        if (player != null)
        {
            // Clears the target before removing, so a dialogue ending after the player has left
            // will not re-add itself through ReAddInteract.
            this.interactingWithGameObject = null;
            this.interactingWithTransform = null;

            RemoveInteract(player.Interacts);
        }
    }

    /// <summary>
    ///     Adds a new interation with this instance to the passed collection
    ///     <paramref name="collection" />.
    /// </summary>
    /// <param name="collection">
    ///     The collection of interactions to add this instance to.
    /// </param>
    /// <param name="interactingWith">
    ///     The Game Object that this instance is interacting with. Used for facing
    ///     towards the interactable entity.
    /// </param>
    /// <returns>
    ///     Whether this instance has successfuly added a new interaction or not.
    /// </returns>
    public virtual bool AddInteract(IInteractableCollection collection, GameObject interactingWith)
    {
        // A null target is rejected before the collection is touched, so the stored target is
        // never null after a successful add.
        if (interactingWith == null)
        {
            return false;
        }

        bool added = collection.AddAvailableInteraction(this.Interaction);

        if (added)
        {
            this.interactingWithGameObject = interactingWith;
            this.interactingWithTransform = interactingWith.transform;
            this.lastCollection = collection;
        }

        return added;
    }

    /// <summary>
    ///     Re-adds this instance's interaction with <see cref="lastCollection" />.
    /// </summary>
    /// <returns>
    ///     Whether the interaction was a success or not.
    /// </returns>
    protected virtual bool ReAddInteract()
    {
        // Fails when the player has left the trigger, or when nothing was ever added.
        if (!this.HasValidInteract || this.lastCollection == null)
        {
            return false;
        }
        return this.lastCollection.AddAvailableInteraction(this.Interaction);
    }

    /// <summary>
    ///     Removes this instance's interaction with <paramref name="collection" />.
    /// </summary>
    /// <param name="collection">
    ///     The collection to remove this instance's interaction from.
    /// </param>
    /// <returns>
    ///     Whether the interaction was a success or not.
    /// </returns>
    public virtual bool RemoveInteract(IInteractableCollection collection)
    {
        return collection.RemoveAvailableInteraction(this.Interaction);
    }
}
