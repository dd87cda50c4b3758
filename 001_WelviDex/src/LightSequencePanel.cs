/*
 * Collects the LightSequenceLight components on this object and its children in Awake, for
 * LightSequence to flash on fail and success.
 */
using UnityEngine;

public class LightSequencePanel : MonoBehaviour
{

    private LightSequenceLight[] sequenceLights;

    public LightSequenceLight[] SequenceLights
    {
        get
        {
            return sequenceLights;
        }
    }

    private void Awake()
    {
        sequenceLights = this.GetComponentsInChildren<LightSequenceLight>();
    }
}
