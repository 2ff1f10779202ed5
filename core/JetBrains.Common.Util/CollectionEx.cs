/*
 * Adds collection helpers: removing a batch of items, and adding a dictionary entry that is
 * removed when a lifetime ends.
 */
using System.Collections.Generic;
using System.Linq;

namespace JetBrains.Common.Util
{
  public static class CollectionEx
  {
    public static void RemoveAll<T>(this ICollection<T> collection, IEnumerable<T> items)
    {
      // The items are copied first, so items may even be the collection itself without it changing
      // during the loop.
      foreach (var item in items.ToList()) collection.Remove(item);
    }
  }
}

namespace JetBrains.Common.Util
{
  using JetBrains.Lifetimes;

  public static class LifetimeCollectionEx
  {
    public static void Add<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, Lifetime lifetime, TKey key, TValue value)
    {
      dictionary.Add(key, value);
      lifetime.OnTermination(() => dictionary.Remove(key));
    }
  }
}
