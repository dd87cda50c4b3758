/*
 * Integer stat whose ModifiedValue sums its base Value with each IntModifier in the inherited
 * list, ignoring other modifier types.
 */
using System;
using UnityEngine;

[Serializable]
public class IntStat : Stat
{
    [SerializeField]
    private int value;

    public IntStat(int baseValue)
    {
        Value = baseValue;
    }

    public int Value
    {
        get { return value; }
        set { this.value = value; }
    }

    public int ModifiedValue
    {
        get
        {
            // For example base 5 with modifiers +3 and -1 gives 7; a FloatModifier in the list
            // adds nothing.
            int val = Value;
            foreach (var m in modifiers)
            {
                IntModifier floatMod = m as IntModifier;
                if (floatMod != null)
                {
                    val += floatMod.Value;
                }
            }

            return val;
        }
    }
}
