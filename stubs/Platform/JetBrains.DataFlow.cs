// Stand-in for the maker's data-flow library: named properties whose changes can be advised, and
// vetoed before they happen; a signal passes values to its subscribers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Lifetimes;

namespace JetBrains.DataFlow
{
  public class PropertyChangedEventArgs<T>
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

  public class BeforePropertyChangedEventArgs<T> : PropertyChangedEventArgs<T>
  {
    public BeforePropertyChangedEventArgs(T old, T @new) : base(true, old, @new) { }

    public bool Cancel { get; set; }
  }

  public interface ISignal<out T>
  {
    void Advise(Lifetime lifetime, Action<T> handler);
  }

  public class Signal<T> : ISignal<T>
  {
    private readonly List<Action<T>> myHandlers = new List<Action<T>>();
    private readonly Func<T> myCurrent;

    /// <summary>
    /// With <paramref name="current"/>, advising calls the handler at once with its value.
    /// </summary>
    public Signal(Func<T> current = null) { myCurrent = current; }

    public void Advise(Lifetime lifetime, Action<T> handler)
    {
      lock (myHandlers) myHandlers.Add(handler);
      lifetime.OnTermination(() =>
      {
        lock (myHandlers) myHandlers.Remove(handler);
      });
      if (myCurrent != null) handler(myCurrent());
    }

    public void Fire(T value)
    {
      Action<T>[] handlers;
      lock (myHandlers) handlers = myHandlers.ToArray();
      foreach (var handler in handlers) handler(value);
    }
  }

  public interface IProperty<T>
  {
    string Id { get; }
    T Value { get; set; }
    void SetValue(T value);

    /// <summary>
    /// Advising it calls the handler at once with the current value (no old value), then on every
    /// change.
    /// </summary>
    ISignal<PropertyChangedEventArgs<T>> Change { get; }

    /// <summary>
    /// Called before a change; a handler that sets Cancel keeps the old value.
    /// </summary>
    ISignal<BeforePropertyChangedEventArgs<T>> BeforeChange { get; }
  }

  public class Property<T> : IProperty<T>, INotifyPropertyChanged
  {
    private readonly Signal<PropertyChangedEventArgs<T>> myChange;
    private readonly Signal<BeforePropertyChangedEventArgs<T>> myBeforeChange = new Signal<BeforePropertyChangedEventArgs<T>>();
    private T myValue;

    public Property(Lifetime lifetime, string id) : this(id)
    {
    }

    public Property(string id, T value = default(T))
    {
      Id = id;
      myValue = value;
      myChange = new Signal<PropertyChangedEventArgs<T>>(() => new PropertyChangedEventArgs<T>(false, default(T), myValue));
    }

    public string Id { get; }
    public ISignal<PropertyChangedEventArgs<T>> Change => myChange;
    public ISignal<BeforePropertyChangedEventArgs<T>> BeforeChange => myBeforeChange;
    public event PropertyChangedEventHandler PropertyChanged;

    public T Value
    {
      get => myValue;
      set
      {
        var old = myValue;
        if (EqualityComparer<T>.Default.Equals(old, value)) return;
        var before = new BeforePropertyChangedEventArgs<T>(old, value);
        myBeforeChange.Fire(before);
        if (before.Cancel) return;
        myValue = value;
        myChange.Fire(new PropertyChangedEventArgs<T>(true, old, value));
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
      }
    }

    public void SetValue(T value) => Value = value;

    public override string ToString() => Convert.ToString(myValue);
  }

  public static class PropertyEx
  {
    /// <summary>
    /// A property that follows the source through the selector.
    /// </summary>
    public static IProperty<TResult> Select<T, TResult>(this IProperty<T> source, string id, Func<T, TResult> selector)
    {
      var result = new Property<TResult>(id, selector(source.Value));
      source.Change.Advise(Lifetime.Eternal, args => result.Value = selector(args.New));
      return result;
    }

    /// <summary>
    /// Calls the handler for each value that is not null, with a lifetime that ends when the value
    /// is replaced or the given lifetime ends.
    /// </summary>
    public static void ForEachValue_NotNull<T>(this IProperty<T> property, Lifetime lifetime, Action<Lifetime, T> handler)
      where T : class
    {
      LifetimeDefinition current = null;
      property.Change.Advise(lifetime, args =>
      {
        current?.Terminate();
        current = null;
        if (args.New == null) return;
        current = lifetime.CreateNested();
        handler(current.Lifetime, args.New);
      });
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

namespace JetBrains.DataFlow
{
  /// <summary>
  /// Event arguments that carry one value; nothing here raises such an event.
  /// </summary>
  public class EventArgs<T> : System.EventArgs
  {
  }
}
