namespace JetBrains.Profiler.Configuration.Argument
{
  /// <summary>
  /// What kinds of profiled program a host accepts.
  /// </summary>
  public interface IArgumentFeatures
  {
  }
}
