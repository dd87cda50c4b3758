/*
 * Wraps a dictionary in a ReadOnlyDictionary view through an extension method.
 */
using System.Collections.Generic;

public static class DictionaryExtensions
{
  public static ReadOnlyDictionary<TKey, TValue> AsReadOnly<TKey, TValue>(this Dictionary<TKey, TValue> dictionary)
  {
    return new ReadOnlyDictionary<TKey, TValue>(dictionary);
  }
}
