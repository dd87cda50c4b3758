/*
 * Links a metadata key to a USSequencer; CinematicNPC plays the sequence whose MetadataKey equals
 * a text phase's "cs" metadata value.
 */
using System;
using UnityEngine;
using WellFired;

[Serializable]
public struct DialogueSequence
{
    // VARIABLES ---------------------------------------------------------------

    [SerializeField]
    private string metadataKey;
    [SerializeField]
    private USSequencer sequence;

    // PROPERTIES --------------------------------------------------------------

    public USSequencer Sequence
    {
        get
        {
            return this.sequence;
        }
        set
        {
            this.sequence = value;
        }
    }

    /// <summary>
    /// Has no setter, so the key can only come from serialized data.
    /// </summary>
    public string MetadataKey
    {
        get
        {
            return this.metadataKey;
        }
    }
}
