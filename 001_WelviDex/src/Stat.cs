/*
 * Abstract base holding the modifiers that derived stats fold into their modified value; Apply
 * adds a modifier, optionally for a limited time, and Remove takes it out, logging each change.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using WelviDex.Logger;

[Serializable]
abstract public class Stat
{
    [SerializeField]
    protected List<Modifier> modifiers;

    protected Stat()
    {
        modifiers = new List<Modifier>();
    }

    public List<Modifier> Modifiers
    {
        get { return modifiers; }
    }

    public void Apply(Modifier m)
    {
        modifiers.Add(m);
        Logger.Log("Applying " + m + " to " + this);
    }

    public void Apply(Modifier m, float duration)
    {
        modifiers.Add(m);
        // Expiry is handed to the ModifierWatcher singleton, which calls Remove once the duration
        // has passed.
        ModifierWatcher.Instance.AddWatch(this, m, duration);
        Logger.Log("Applying " + m + " to " + this + " for " + duration + " seconds");
    }

    public void Remove(Modifier m)
    {
        // List.Remove drops only the first matching entry, so a modifier applied twice needs two
        // removals.
        modifiers.Remove(m);
        Logger.Log("Removing " + m + " from " + this);
    }
}
