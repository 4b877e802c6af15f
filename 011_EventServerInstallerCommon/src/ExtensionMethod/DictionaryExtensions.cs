using System.Collections.Generic;

namespace EventServerInstallerCommon.ExtensionMethod
{
  public static class DictionaryExtensions
  {
    /// <summary>
    /// Adds every entry of <paramref name="source"/>; a key already present throws, as Dictionary.Add does.
    /// </summary>
    public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> target, IEnumerable<KeyValuePair<TKey, TValue>> source)
    {
      foreach (var pair in source)
      {
        target.Add(pair.Key, pair.Value);
      }
    }
  }
}
