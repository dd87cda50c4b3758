/*
 * Pairs a Trigger with the State value it must hold; TriggerResponder acts only when every pair
 * matches.
 */
using System;
using UnityEngine;

[Serializable] 
public class TriggerListener
{
    [SerializeField]
    private Trigger trigger;
    [SerializeField]
    private bool value;

    public TriggerListener(Trigger t, bool v)
    {
        trigger = t;
        value = v;
    }
    
    public Trigger Trigger
    {
        get { return trigger; }
        set { trigger = value; }
    }
    public bool Value
    {
        get { return value; }
        set { this.value = value; }
    }
}
