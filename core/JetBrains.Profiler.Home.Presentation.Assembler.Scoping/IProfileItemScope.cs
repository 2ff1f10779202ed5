namespace JetBrains.Profiler.Home.Presentation.Assembler.Scoping
{
  /// <summary>
  /// The scope of one profiling target's screens.
  /// </summary>
  public interface IProfileItemScope
  {
    T Create<T>();
  }
}
