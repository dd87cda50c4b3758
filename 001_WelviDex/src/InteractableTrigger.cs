/*
 * Base for interactions that can be switched between available and unavailable. Start subscribes
 * to the connected puzzle so that its completion makes the trigger unavailable, and can also make
 * the trigger unavailable at once. AddInteract lets an interaction through only when
 * AddInteractionCondition holds and Availability is Available. Subclasses decide what availability
 * means by implementing MakeAvailable and MakeUnavailable, and can announce changes through the
 * raise helpers.
 */
using UnityEngine;

[System.Serializable]
public abstract class InteractableTrigger : BaseInteraction
{
    public enum TriggerAvailability
    {
        Available,
        Unavailable
    }

    [SerializeField]
    private Puzzle connectedPuzzle;

    [SerializeField]
    private bool makeUnavailableOnStart;

    /// <summary>
    /// Defaults to Available, the enum's first member, until a subclass sets it.
    /// </summary>
    private TriggerAvailability availability;
    public TriggerAvailability Availability { get { return availability; } protected set { availability = value; } }

    protected Puzzle ConnectedPuzzle { get { return connectedPuzzle; } }
    protected bool MakeUnavailableOnStart { get { return makeUnavailableOnStart; } }

    protected virtual void Awake()
    {

    }

    protected virtual void Start()
    {
        if (ConnectedPuzzle != null)
        {
            ConnectedPuzzle.OnCompleted += OnPuzzleCompleted;
        }

        if (MakeUnavailableOnStart)
        {
            MakeUnavailable();
        }
    }

    protected virtual void OnPuzzleCompleted(IPuzzleObjective puzzleObjective)
    {
        MakeUnavailable();
    }

    public override bool AddInteract(Interactions.IInteractableCollection collection, GameObject interactingWith)
    {
        if (AddInteractionCondition())
        {
            if (Availability == TriggerAvailability.Available)
            {
                return base.AddInteract(collection, interactingWith);
            }
        }

        // If either check fails, false is returned without reaching the base class.
        return false;
    }

    /// <summary>
    /// Hook for subclasses to add a further gate; by default it always passes.
    /// </summary>
    protected virtual bool AddInteractionCondition()
    {
        return true;
    }

    public abstract void MakeAvailable();
    public abstract void MakeUnavailable();

    public event System.Action<InteractableTrigger> OnBecameAvailable;
    public event System.Action<InteractableTrigger> OnBecameUnavailable;

    protected void RaiseOnBecameAvailable()
    {
        // The null check covers the case with no subscribers.
        if (OnBecameAvailable != null)
        {
            OnBecameAvailable.Invoke(this);
        }
    }

    protected void RaiseOnBecameUnavailable()
    {
        if (OnBecameUnavailable != null)
        {
            OnBecameUnavailable.Invoke(this);
        }
    }
}
