/*
 * Abstract base for one setting of type T, located by a serialized section and key. Subclasses
 * supply Value and CacheValue. Default holds a fallback value that starts as default(T) until it
 * is set.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class GameSettingValue<T>
{
    [SerializeField]
    GameSettingSection section;

    [SerializeField]
    GameSettingKey key;

    private T defaultReturn = default(T);

    protected GameSettingValue()
    {
    }

    public abstract T Value { get; }
    [SerializeField]
    public T Default
    {
        get { return defaultReturn; }
        set { defaultReturn = value; }
    }
    public GameSettingSection Section { get { return section; } }
    public GameSettingKey Key { get { return key; } }

    public abstract void CacheValue();
}
