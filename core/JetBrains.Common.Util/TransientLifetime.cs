using System;
using JetBrains.Lifetimes;

namespace JetBrains.Common.Util
{
  /// <summary>
  /// A lifetime that ends when it is disposed.
  /// </summary>
  public sealed class TransientLifetime : IDisposable
  {
    private readonly LifetimeDefinition myDefinition = new LifetimeDefinition();

    public static implicit operator Lifetime(TransientLifetime lifetime) => lifetime.myDefinition.Lifetime;

    public void Dispose() => myDefinition.Terminate();
  }
}
