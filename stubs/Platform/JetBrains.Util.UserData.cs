// Stand-in for the maker's typed user-data keys.
using System;
using System.Collections.Generic;

namespace JetBrains.Util
{
  public sealed class Key<T>
  {
    /// <summary>
    /// Unlike the platform's key, this stub drops the name.
    /// </summary>
    public Key(string name) { }
  }

  public interface IUserDataHolder
  {
    T GetData<T>(Key<T> key) where T : class;
    void PutData<T>(Key<T> key, T value) where T : class;
    T GetOrCreateDataUnderLock<T>(Key<T> key, Func<T> factory) where T : class;
    T GetOrCreateDataUnderLock<T, TState>(Key<T> key, TState state, Func<TState, T> factory) where T : class;
    IEnumerable<KeyValuePair<object, object>> EnumerateData();
  }
}
