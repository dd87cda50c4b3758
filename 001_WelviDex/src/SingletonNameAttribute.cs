using System;

/// <summary>
/// The name of the game object a singleton is made on when first asked for.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class SingletonNameAttribute : Attribute
{
    public SingletonNameAttribute(string name)
    {
        Name = name;
    }

    public string Name { get; private set; }
}
