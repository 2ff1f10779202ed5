// Stand-in for the maker's data-flow library: a property holds a value and tells its subscribers
// about each change while their lifetimes last; a signal passes values to its subscribers.
using System;
using System.Collections.Generic;
using JetBrains.Lifetimes;

namespace JetBrains.DataFlow
{
  public interface ISignal<T>
  {
    void Advise(Lifetime lifetime, Action<T> handler);
  }

  public class Signal<T> : ISignal<T>
  {
    private readonly List<Action<T>> myHandlers = new List<Action<T>>();

    public void Advise(Lifetime lifetime, Action<T> handler)
    {
      myHandlers.Add(handler);
      lifetime.OnTermination(() => myHandlers.Remove(handler));
    }

    public void Fire(T value)
    {
      foreach (var handler in myHandlers.ToArray()) handler(value);
    }
  }

  public sealed class PropertyChangedEventArgs<T>
  {
    public PropertyChangedEventArgs(bool hasOld, T old, T @new)
    {
      HasOld = hasOld;
      Old = old;
      New = @new;
    }

    public bool HasOld { get; }
    public T Old { get; }
    public bool HasNew => true;
    public T New { get; }
  }

  public interface IProperty<T>
  {
    T Value { get; set; }

    /// <summary>
    /// Fires with the current value on subscription, then on each change.
    /// </summary>
    ISignal<PropertyChangedEventArgs<T>> Change { get; }

    void SetValue(T value);
  }

  public class Property<T> : IProperty<T>
  {
    private readonly ChangeSignal myChange;
    private T myValue;
    private bool myHasValue;

    public Property(Lifetime lifetime, string id)
    {
      Id = id;
      myChange = new ChangeSignal(this);
    }

    public Property(string id, T value)
    {
      Id = id;
      myChange = new ChangeSignal(this);
      SetValue(value);
    }

    public string Id { get; }

    public T Value { get => myValue; set => SetValue(value); }

    public ISignal<PropertyChangedEventArgs<T>> Change => myChange;

    public void SetValue(T value)
    {
      if (myHasValue && EqualityComparer<T>.Default.Equals(myValue, value)) return;
      var args = new PropertyChangedEventArgs<T>(myHasValue, myValue, value);
      myValue = value;
      myHasValue = true;
      myChange.Fire(args);
    }

    private sealed class ChangeSignal : Signal<PropertyChangedEventArgs<T>>, ISignal<PropertyChangedEventArgs<T>>
    {
      private readonly Property<T> myOwner;

      public ChangeSignal(Property<T> owner) { myOwner = owner; }

      void ISignal<PropertyChangedEventArgs<T>>.Advise(Lifetime lifetime, Action<PropertyChangedEventArgs<T>> handler)
      {
        Advise(lifetime, handler);
        if (myOwner.myHasValue) handler(new PropertyChangedEventArgs<T>(false, default(T), myOwner.myValue));
      }
    }
  }

  public static class SignalEx
  {
    public static void Advise_HasNew<T>(this ISignal<PropertyChangedEventArgs<T>> signal, Lifetime lifetime,
      Action<PropertyChangedEventArgs<T>> handler) =>
      signal.Advise(lifetime, args =>
      {
        if (args.HasNew) handler(args);
      });
  }
}
