// Stand-in for the maker's reactive collections library: signals.
using System;
using JetBrains.Lifetimes;

namespace JetBrains.Collections.Viewable
{
  public interface ISignal<T>
  {
    void Advise(Lifetime lifetime, Action<T> handler);
    void Fire(T value);
  }

  /// <summary>
  /// Fire calls every handler advised while its lifetime lasts.
  /// </summary>
  public sealed class Signal<T> : JetBrains.DataFlow.Signal<T>, ISignal<T>
  {
  }
}
