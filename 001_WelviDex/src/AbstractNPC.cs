/*
 * Serves as the base for NPCs that pick a Dialoguer dialogue from an ordered list of quest-gated
 * options. Start hooks Interact onto the Interaction's update action, and subclasses start the
 * dialogue from Interact. OnStarted and OnEnded bracket each conversation: OnStarted pulls the
 * interaction from the collection it was last added to and subscribes to Dialoguer's end events.
 * OnEnded unsubscribes, can offer the interaction again and raises OnFinishedSpeaking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelviDex.Extensions;
using UnityEngine;

[Serializable]
public abstract class AbstractNPC : BaseInteraction
{
    // VARIABLES ---------------------------------------------------------------

    [SerializeField]
    private List<DialogueOption> options = new List<DialogueOption>();
    [SerializeField]
    private bool reevaluateAddInteractOnEnded = true;
    [SerializeField]
    private DynamicPoint feetPosition;
    [SerializeField]
    private DynamicPoint headPosition;
    [SerializeField]
    protected bool isSpeaking;

    private Transform cachedTransform;

    // PROPERTIES --------------------------------------------------------------

    public List<DialogueOption> Options
    {
        get
        {
            return options;
        }
    }

    public int OptionCount
    {
        get
        {
            return Options.Count;
        }
    }

    /// <summary>
    /// A DynamicPoint with a Transform is returned from GetPoint as it is; one without is treated
    /// as an offset local to this NPC and converted with LocalToWorld. HeadPosition follows the
    /// same rule.
    /// </summary>
    public Vector3 FeetPosition
    {
        get
        {
            if (feetPosition.Transform != null)
            {
                return feetPosition.GetPoint();
            }
            else
            {
                return transform.LocalToWorld(feetPosition.GetPoint());
            }
        }
    }

    public Vector3 HeadPosition
    {
        get
        {
            if (headPosition.Transform != null)
            {
                return headPosition.GetPoint();
            }
            else
            {
                return transform.LocalToWorld(headPosition.GetPoint());
            }
        }
    }

    public Transform CachedTransform
    {
        get
        {
            return this.cachedTransform;
        }
    }

    // EVENTS ------------------------------------------------------------------

    public event Action<AbstractNPC> OnFinishedSpeaking;

    public event Action<AbstractNPC> OnStartedSpeaking;

    // METHODS -----------------------------------------------------------------

    protected virtual void Awake()
    {
        this.cachedTransform = this.transform;
    }

    protected virtual void Start()
    {
        // Interaction is a struct, so the getter returns a copy, but the copy shares the same
        // UnityEvent reference, so the listener lands on the serialized field's update event.
        this.Interaction.AddUpdateAction(Interact);
    }

    public int OptionsAvailable()
    {
        return Options.Count(t => t.Available());
    }

    /// <summary>
    /// Takes the first option in list order whose Available check passes; with none, it returns
    /// false and leaves dialogue null.
    /// </summary>
    public bool EvaluateOptions(out DialoguerDialogues? dialogue)
    {
        dialogue = null;

        for (int i = 0; i < Options.Count; i++)
        {
            if (Options[i].Available())
            {
                dialogue = Options[i].Dialogue;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Subscribing to both end events lets OnEnded run whether the dialogue ends normally or
    /// instantly; the removal expects AddInteract to have set lastCollection first.
    /// </summary>
    protected virtual void OnStarted()
    {
        Dialoguer.events.onEnded += OnEnded;
        Dialoguer.events.onInstantlyEnded += OnEnded;
        RemoveInteract(this.lastCollection);

        RaiseOnStartedSpeaking(this);
    }

    /// <summary>
    /// Unsubscribing here pairs each OnStarted with a single OnEnded, so handlers don't pile up
    /// over repeated dialogues.
    /// </summary>
    protected virtual void OnEnded()
    {
        Dialoguer.events.onEnded -= OnEnded;
        Dialoguer.events.onInstantlyEnded -= OnEnded;
        if (this.reevaluateAddInteractOnEnded)
        {
            ReAddInteract();
        }

        RaiseOnFinishedSpeaking(this);
    }

    protected virtual void RaiseOnStartedSpeaking(AbstractNPC npc)
    {
        var handler = OnStartedSpeaking;
        if (handler != null)
        {
            handler(npc);
        }
    }

    protected virtual void RaiseOnFinishedSpeaking(AbstractNPC npc)
    {
        var handler = OnFinishedSpeaking;
        if (handler != null)
        {
            handler(npc);
        }
    }
}
