/*
 * Base for slider-style interactable triggers that offer themselves to the player's interaction
 * collection only while the player is inside the collider with the lantern showing. Entering
 * subscribes to the player's lantern toggle event, and exiting unsubscribes and withdraws. isAdded
 * mirrors the successful results of the base AddInteract and RemoveInteract, so later toggles
 * neither add twice nor remove what was not added. MakeUnavailable also withdraws from the player
 * currently interacting.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public abstract class BaseSlider : InteractableTrigger
{
    #region Properties

    [Header("General")]
    [SerializeField]
    private InputDirection input;

    [SerializeField]
    protected bool reverseInput;

    [SerializeField]
    private CameraLocation cameraLocation;

    [SerializeField]
    protected Transform playerPosition;

    #endregion

    #region Fields

    protected CameraLocation startCameraLoc;

    protected InterruptableCoroutine cameraMovement;

    /// <summary>
    /// Set only when base AddInteract succeeds and cleared only when base RemoveInteract succeeds.
    /// </summary>
    private bool isAdded = false;

    private InteractionElement interactionElement;

    private DirectionalAssist directionalAssist;

    #endregion

    #region Enums

    public enum InputDirection
    {
        Horizontal, Vertical, Both
    }

    #endregion

    #region Public methods

    public CameraLocation CameraLocation
    {
        get
        {
            return cameraLocation;
        }
    }

    public InputDirection Input
    {
        get
        {
            return input;
        }
    }

    #endregion

    #region Protected methods

    protected bool IsAdded
    {
        get
        {
            return isAdded;
        }
    }

    protected InteractionElement InteractionElement
    {
        get
        {
            return interactionElement;
        }
    }

    protected DirectionalAssist DirectionalAssist
    {
        get
        {
            return directionalAssist;
        }
    }

    public override void MakeAvailable()
    {
        Availability = TriggerAvailability.Available;
        RaiseOnBecameAvailable();
    }

    /// <summary>
    /// Withdraws from the current player's interactions before raising the event, so handlers see
    /// the trigger already removed.
    /// </summary>
    public override void MakeUnavailable()
    {
        Availability = TriggerAvailability.Unavailable;

        RemoveFromPlayerInteracts();
        RaiseOnBecameUnavailable();
    }

    /// <summary>
    /// FindObjectOfType returns null when the scene has none of these, and subclasses then get null
    /// from the properties. MakeUnavailable runs before base.Start.
    /// </summary>
    protected override void Start()
    {
        interactionElement = FindObjectOfType<InteractionElement>();

        directionalAssist = FindObjectOfType<DirectionalAssist>();

        if (MakeUnavailableOnStart)
        {
            MakeUnavailable();
        }

        base.Start();
    }

    /// <summary>
    /// The subscription happens even with the lantern hidden, so showing it later still adds the
    /// interaction.
    /// </summary>
    protected override void OnTriggerEnter(Collider other)
    {
        Player player = other.GetComponent<Player>();
        if (player != null)
        {
            player.OnLanternToggle += OnPlayerLanternToggle;
            if (player.LanternWrapper.IsShowing)
            {
                AddInteract(player.Interacts, player.gameObject);
            }
        }
    }

    protected override void OnTriggerExit(Collider other)
    {
        Player player = other.GetComponent<Player>();
        if (player != null)
        {
            player.OnLanternToggle -= OnPlayerLanternToggle;

            // The removal is only attempted when an add succeeded earlier.
            if (isAdded)
            {
                RemoveInteract(player.Interacts);
            }
        }
    }

    /// <summary>
    /// Adds on show and removes on hide; repeated toggles in the same direction do nothing because
    /// of isAdded.
    /// </summary>
    private void OnPlayerLanternToggle(Player.LanternToggledEventArgs args)
    {
        if (!isAdded && args.IsShowing)
        {
            AddInteract(args.Player.Interacts, args.Player.gameObject);
        }
        else if (isAdded && !args.IsShowing)
        {
            RemoveInteract(args.Player.Interacts);
        }
    }

    private void RemoveFromPlayerInteracts()
    {
        if (InteractingWithGameObject != null)
        {
            Player player = InteractingWithGameObject.GetComponent<Player>();

            if (player != null)
            {
                RemoveInteract(player.Interacts);
            }
        }
    }

    public override bool AddInteract(Interactions.IInteractableCollection collection, GameObject interactingWith)
    {
        bool result = base.AddInteract(collection, interactingWith);
        if (result)
        {
            isAdded = true;
        }

        return result;
    }

    public override bool RemoveInteract(Interactions.IInteractableCollection collection)
    {
        bool result = base.RemoveInteract(collection);
        if (result)
        {
            isAdded = false;
        }

        return result;
    }

    #endregion
}
