namespace JetBrains.Profiler
{
  /// <summary>
  /// The hosts (machines) that programs can be profiled on.
  /// </summary>
  public interface IHostManager
  {
  }
}
