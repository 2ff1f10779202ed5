using BeatyBit.Armature.Core;
using JetBrains.Annotations;
using JetBrains.Lifetimes;

namespace JetBrains.Profiler.Home.Presentation.Assembler.Scoping
{
  /// <summary>
  /// A scope of the home screens: a builder whose rules come before its parent's, and which gives
  /// its lifetime to what it builds.
  /// </summary>
  public abstract class ScopeBase
  {
    protected ScopeBase(Lifetime lifetime, [CanBeNull] Builder parentBuilder)
    {
      Builder = new Builder(parentBuilder);
      Builder.Treat<Lifetime>().AsInstance(lifetime);
    }

    public Builder Builder { get; }

    public T Create<T>() => Builder.Build<T>();
  }
}
