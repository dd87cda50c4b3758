/*
 * Float stat whose ModifiedValue is its base Value plus every FloatModifier in the inherited
 * modifier list, leaving the base value unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class FloatStat : Stat
{
    [SerializeField]
    private float value;

    public FloatStat(float baseValue)
    {
        Value = baseValue;
    }

    public float Value
    {
        get { return value; }
        set { this.value = value; }
    }

    public float ModifiedValue
    {
        get
        {
            float val = Value;
            foreach (var m in modifiers)
            {
                // Modifiers of other types, such as IntModifier, are skipped; for example base 10
                // with +2.5 and -1 gives 11.5.
                FloatModifier floatMod = m as FloatModifier;
                if (floatMod != null)
                {
                    val += floatMod.Value;
                }
            }

            return val;
        }
    }
}
