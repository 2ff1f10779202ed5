// Stand-in for the maker's data-flow library: properties whose changes can be watched for a lifetime.
using System;
using System.Collections.Generic;
using JetBrains.Lifetimes;

namespace JetBrains.DataFlow
{
  public sealed class PropertyChangedEventArgs<T>
  {
    public PropertyChangedEventArgs(bool hasOld, T old, T @new)
    {
      HasOld = hasOld;
      Old = old;
      New = @new;
    }

    public bool HasOld { get; }
    public bool HasNew => true;
    public T Old { get; }
    public T New { get; }
  }

  public interface ISignal<T>
  {
    void Advise(Lifetime lifetime, Action<T> handler);
  }

  public interface IProperty<T>
  {
    T Value { get; set; }

    /// <summary>
    /// Fires after each change of the value.
    /// </summary>
    ISignal<PropertyChangedEventArgs<T>> Change { get; }
  }

  public sealed class Property<T> : IProperty<T>, ISignal<PropertyChangedEventArgs<T>>
  {
    private readonly List<Action<PropertyChangedEventArgs<T>>> myHandlers = new List<Action<PropertyChangedEventArgs<T>>>();
    private T myValue;

    public Property(string id, T value = default(T))
    {
      Id = id;
      myValue = value;
    }

    public string Id { get; }

    public T Value
    {
      get => myValue;
      set
      {
        if (EqualityComparer<T>.Default.Equals(myValue, value)) return;
        var args = new PropertyChangedEventArgs<T>(true, myValue, value);
        myValue = value;
        Action<PropertyChangedEventArgs<T>>[] handlers;
        lock (myHandlers) handlers = myHandlers.ToArray();
        foreach (var handler in handlers) handler(args);
      }
    }

    public ISignal<PropertyChangedEventArgs<T>> Change => this;

    void ISignal<PropertyChangedEventArgs<T>>.Advise(Lifetime lifetime, Action<PropertyChangedEventArgs<T>> handler)
    {
      lock (myHandlers) myHandlers.Add(handler);
      lifetime.OnTermination(() =>
      {
        lock (myHandlers) myHandlers.Remove(handler);
      });
    }
  }
}
