using System;

/// <summary>
/// A singleton made from this Resources prefab when first asked for; a persistent one survives
/// scene loads.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class PrefabAttribute : Attribute
{
    public PrefabAttribute(string name, bool persistent = false)
    {
        Name = name;
        Persistent = persistent;
    }

    public string Name { get; private set; }

    public bool Persistent { get; private set; }
}
