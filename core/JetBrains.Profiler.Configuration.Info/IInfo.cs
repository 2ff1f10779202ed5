namespace JetBrains.Profiler.Configuration.Info
{
  /// <summary>
  /// The profiling type.
  /// </summary>
  public interface IInfo
  {
  }

  public enum MeasureType
  {
    Sampling,
    Tracing,
    LineByLine
  }
}
