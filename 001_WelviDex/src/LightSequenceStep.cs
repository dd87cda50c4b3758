/*
 * Pairs the button identifier that a sequence step expects with the light that shows that step's
 * state.
 */
using UnityEngine;

[System.Serializable]
public struct LightSequenceStep
{
    [SerializeField] private LightSequenceIdentifier identifier;
    [SerializeField] private LightSequenceLight light;

    public LightSequenceIdentifier Identifier
    {
        get { return identifier; }
    }

    public LightSequenceLight Light
    {
        get { return light; }
    }
}
