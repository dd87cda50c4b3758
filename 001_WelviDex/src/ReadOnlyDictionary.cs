using System.Collections.Generic;

/// <summary>
/// A read-only view of a dictionary: it reflects later changes of the wrapped dictionary, but
/// cannot add, remove or replace entries itself.
/// </summary>
public class ReadOnlyDictionary<TKey, TValue> : System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>
{
    public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary)
    {
    }
}
