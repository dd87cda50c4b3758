using System.Collections.Generic;

/// <summary>
/// A read-only view of a dictionary: reads go through to it, nothing can be written.
/// </summary>
public class ReadOnlyDictionary<TKey, TValue> : System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>
{
  public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary)
  {
  }
}
