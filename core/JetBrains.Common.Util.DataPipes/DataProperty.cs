using System;
using System.Collections.Generic;
using JetBrains.Lifetimes;

namespace JetBrains.Common.Util.DataPipes
{
  public interface IDataProvider<out T>
  {
    T Value { get; }

    /// <summary>
    /// The handler gets every change while the lifetime lasts, and the current value first unless
    /// <paramref name="acceptCurrent"/> is false.
    /// </summary>
    void Subscribe(Lifetime lifetime, Action<T> handler, bool acceptCurrent = true);
  }

  public interface IDataController<T> : IDataProvider<T>
  {
    new T Value { get; set; }
  }

  public sealed class DataProperty<T> : IDataController<T>
  {
    private readonly List<Action<T>> myHandlers = new List<Action<T>>();
    private T myValue;

    public DataProperty(T value = default(T)) { myValue = value; }

    public T Value
    {
      get => myValue;
      set
      {
        Action<T>[] handlers;
        lock (myHandlers)
        {
          if (EqualityComparer<T>.Default.Equals(myValue, value)) return;
          myValue = value;
          handlers = myHandlers.ToArray();
        }
        foreach (var handler in handlers) handler(value);
      }
    }

    public void Subscribe(Lifetime lifetime, Action<T> handler, bool acceptCurrent = true)
    {
      lock (myHandlers) myHandlers.Add(handler);
      lifetime.OnTermination(() =>
      {
        lock (myHandlers) myHandlers.Remove(handler);
      });
      if (acceptCurrent) handler(myValue);
    }
  }
}
