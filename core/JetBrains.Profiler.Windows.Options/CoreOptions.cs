namespace JetBrains.Profiler.Windows.Options
{
  public class CoreOptions
  {
    public ControlKind ControlKind { get; set; }

    /// <summary>
    /// Null turns the core log off.
    /// </summary>
    public CoreLogMask? CoreLogMask { get; set; }
  }

  /// <summary>
  /// How the profiling session is controlled while it runs.
  /// </summary>
  public enum ControlKind
  {
    None
  }

  [System.Flags]
  public enum CoreLogMask
  {
    All = 0
  }
}
