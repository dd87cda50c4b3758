/*
 * Serializable modifier carrying a float amount that FloatStat.ModifiedValue adds to its base
 * value.
 */
using System;
using UnityEngine;

[Serializable]
public class FloatModifier : Modifier
{
    [SerializeField]
    private float value;

    public FloatModifier(float val)
    {
        value = val;
    }

    public float Value
    {
        get { return value; }
        set { this.value = value; }
    }
}
