using System.Collections.Generic;
using System.Linq;

namespace JetBrains.Common.Util
{
  public static class CollectionEx
  {
    public static void RemoveAll<T>(this ICollection<T> collection, IEnumerable<T> items)
    {
      foreach (var item in items.ToList()) collection.Remove(item);
    }
  }
}
