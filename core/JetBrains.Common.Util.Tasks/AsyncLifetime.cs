using JetBrains.Lifetimes;

namespace JetBrains.Common.Util.Tasks
{
  /// <summary>
  /// The lifetime of work scheduled to run later.
  /// </summary>
  public sealed class AsyncLifetime
  {
    public static readonly AsyncLifetime Eternal = new AsyncLifetime(Lifetime.Eternal);

    public AsyncLifetime(Lifetime lifetime) { Lifetime = lifetime; }

    public Lifetime Lifetime { get; }
  }
}
