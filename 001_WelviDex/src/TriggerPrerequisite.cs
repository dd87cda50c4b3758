/*
 * A serializable pair of a DataProperty and a boolean value, set in the constructor or through its
 * read-write properties.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerPrerequisite
{
    [SerializeField]
    private DataProperty prereqData;

    [SerializeField]
    private bool value;

    public TriggerPrerequisite(DataProperty d, bool v)
    {
        prereqData = d;
        value = v;
    }

    public DataProperty PrereqData
    {
        get { return prereqData; }
        set { prereqData = value; }
    }

    public bool Value
    {
        get { return value; }
        set { this.value = value; }
    }
}
