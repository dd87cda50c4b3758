/*
 * Gathers the activation events of its buttons into one event that passes on the pressed button's
 * identifier.
 */
using UnityEngine;

public class LightSequenceMachine : MonoBehaviour
{
    public event System.Action<LightSequenceIdentifier> OnButtonActivated;

    [SerializeField] private LightSequenceButton[] buttons;

    private void Start()
    {
        // Subscribes once at Start. A null entry in buttons would throw here.
        foreach (var button in buttons)
        {
            button.OnActivate += RaiseOnButtonActivate;
        }
    }

    private void RaiseOnButtonActivate(LightSequenceIdentifier lightSequenceIdentifier)
    {
        if (OnButtonActivated != null)
        {
            OnButtonActivated(lightSequenceIdentifier);
        }
    }
}
