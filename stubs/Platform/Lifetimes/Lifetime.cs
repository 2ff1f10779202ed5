// Stand-in for the maker's JetBrains.Lifetimes package: a lifetime runs its termination actions in
// reverse order once, when it or its parent ends.
using System;
using System.Collections.Generic;

namespace JetBrains.Lifetimes
{
  public class Lifetime
  {
    private readonly List<Action> myActions = new List<Action>();

    public static readonly Lifetime Eternal = new Lifetime();

    public bool IsAlive { get; private set; } = true;

    public void OnTermination(Action action)
    {
      lock (myActions)
      {
        if (IsAlive)
        {
          myActions.Add(action);
          return;
        }
      }
      action();
    }

    public void AddAction(Action action) => OnTermination(action);

    public void AddDispose(IDisposable disposable) => OnTermination(disposable.Dispose);

    public void OnTermination(IDisposable disposable) => OnTermination(disposable.Dispose);

    public LifetimeDefinition CreateNested()
    {
      var nested = new LifetimeDefinition();
      OnTermination(nested.Terminate);
      return nested;
    }

    public static LifetimeDefinition Define(Lifetime parent) => parent.CreateNested();

    public static LifetimeDefinition Define(string id) => new LifetimeDefinition();

    public static LifetimeDefinition Define(Lifetime lifetimeParent, string id = null) => lifetimeParent.CreateNested();

    /// <summary>
    /// Runs the opening action now and the closing one when the lifetime ends.
    /// </summary>
    public void Bracket(Action opening, Action closing)
    {
      opening();
      OnTermination(closing);
    }

    internal void Terminate()
    {
      Action[] actions;
      lock (myActions)
      {
        if (!IsAlive) return;
        IsAlive = false;
        actions = myActions.ToArray();
        myActions.Clear();
      }
      for (var i = actions.Length - 1; i >= 0; i--) actions[i]();
    }
  }

  public class LifetimeDefinition : IDisposable
  {
    public LifetimeDefinition()
    {
    }

    /// <summary>
    /// A lifetime that also ends with its parent.
    /// </summary>
    public LifetimeDefinition(Lifetime parent) => parent.OnTermination(Terminate);

    public Lifetime Lifetime { get; } = new Lifetime();

    public void Terminate() => Lifetime.Terminate();

    public void Dispose() => Terminate();
  }

  public static class CollectionLifetimeEx
  {
    /// <summary>
    /// The item stays in the collection while the lifetime lives.
    /// </summary>
    public static void Add<T>(this System.Collections.Generic.ICollection<T> collection, Lifetime lifetime, T item)
    {
      collection.Add(item);
      lifetime.OnTermination(() => collection.Remove(item));
    }
  }
}
