/*
 * Interaction prompt plate. When the player can interact, it shows the action text and the sprite
 * for the Interact binding. It hides when interaction ends or a dialogue starts. Showing and
 * hiding go through animator triggers and raise OnShow and OnHide. Separately, a second canvas
 * group is made invisible while a cinematic plays and visible again when it stops.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InteractionElement : MonoBehaviour
{
    private Image image;

    private TextMeshProUGUI text;

    [SerializeField]
    private AnimatorTrigger show;

    [SerializeField]
    private AnimatorTrigger hide;

    [SerializeField]
    private AnimatorTrigger instantHide;

    [SerializeField]
    private CanvasGroup canvasGroup;

    [SerializeField]
    private CanvasGroup cinematicCanvasGroup;
	
	/// <summary>
	/// Found lazily as the first Image on this object or its children, then cached.
	/// </summary>
	private Image Image
    {
        get
        {
            if (image == null)
            {
                image = GetComponentInChildren<Image>();
            }
            return image;
        }
    }
    
    private TextMeshProUGUI Text
    {
        get
        {
            if (text == null)
            {
                text = GetComponentInChildren<TextMeshProUGUI>();
            }
            return text;
        }
    }

    public event Action OnShow;
    public event Action OnHide;
	
	/// <summary>
	/// Only an alpha of exactly zero counts as hidden, so a plate partway through fading still
	/// counts as shown.
	/// </summary>
	private bool IsHidden
    {
        get
        {
            return canvasGroup.alpha == 0.0f;
        }
    }

    protected virtual void RaiseOnHide()
    {
        var handler = OnHide;
        if (handler != null) handler();
    }

    protected virtual void RaiseOnShow()
    {
        var handler = OnShow;
        if (handler != null) handler();
    }

	/// <summary>
	/// Fires the instant-hide trigger so the plate starts hidden without a fade.
	/// </summary>
	private void Awake()
	{
		InstantHide();
	}
	
	private void Start()
    {
        Player.Instance.Interacts.OnInteractAvailable += OnInteractAvailable;
        Player.Instance.Interacts.OnInteractUnavailable += OnInteractUnavailable;
        Dialoguer.events.onStarted += DialoguerOnStarted;
        Cinema.OnCinemaStarted += OnCinematicStarted;
        Cinema.OnCinemaStopped += OnCinematicStopped;
    }

    private void OnDestroy()
    {
        Dialoguer.events.onStarted -= DialoguerOnStarted;
        Cinema.OnCinemaStarted -= OnCinematicStarted;
        Cinema.OnCinemaStopped -= OnCinematicStopped;
    }

    private void OnCinematicStopped(WellFired.USSequencer obj)
    {
        cinematicCanvasGroup.alpha = 1;
    }

    private void OnCinematicStarted(WellFired.USSequencer usSequencer)
    {
        cinematicCanvasGroup.alpha = 0;
    }
	
	public void ShowPlate(string text)
    {
        Text.text = text;
        // The sprite follows the currently active device, so it is looked up again each time the
        // plate is shown.
        Image.sprite = GUIResources.GetSpriteForAction(ActionSets.GetSet<CharacterActionSet>().Interact);
        ShowPlate();
    }
	
	private void ShowPlate()
    {
        show.SetTrigger();
        RaiseOnShow();
    }

    public void HidePlate()
    {
        // Resetting show first keeps a show request that hasn't played yet from firing after the
        // hide.
        show.ResetTrigger();
        hide.SetTrigger();
        RaiseOnHide();
    }

    public void InstantHide()
    {
        instantHide.SetTrigger();
    }

    private void OnInteractAvailable(Interactions.Interaction interaction)
    {
		ShowPlate(interaction.Act);
    }

    private void OnInteractUnavailable()
    {
        HidePlate();
    }

    private void DialoguerOnStarted()
    {
        // Only hides when visible, so OnHide isn't raised for a plate that is already hidden.
        if(!IsHidden)
        {
            HidePlate();
        }
    }
}
