/*
 * Turns a bell starting to ring into an activation event that carries this button's identifier.
 */
using UnityEngine;

public class LightSequenceButton : MonoBehaviour
{
    public event System.Action<LightSequenceIdentifier> OnActivate;
    public event System.Action<LightSequenceIdentifier> OnInactivate;

    [SerializeField] private LightSequenceIdentifier identifier;

    public void Start()
    {
        // Requires a BaseBell on the same object. The subscription is made once here and never
        // removed.
        this.GetComponent<BaseBell>().OnStartedRinging+=this.Activate;
            
    }

    public void Activate()
    {
        RaiseOnActivate();
    }

    public void Inactivate()
    {
        RaiseOnInactivate();
    }

    private void RaiseOnActivate()
    {
        if (OnActivate != null)
        {
            OnActivate(identifier);
        }
    }

    private void RaiseOnInactivate()
    {
        if (OnInactivate != null)
        {
            OnInactivate(identifier);
        }
    }
}
