/*
 * Serializable modifier carrying an integer amount that IntStat.ModifiedValue adds to its base
 * value.
 */
using System;
using UnityEngine;

[Serializable]
public class IntModifier : Modifier
{
    [SerializeField]
    private int value;

    public IntModifier(int val)
    {
        value = val;
    }

    public int Value
    {
        get { return value; }
        set { this.value = value; }
    }
}
