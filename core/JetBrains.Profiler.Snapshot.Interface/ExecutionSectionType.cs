namespace JetBrains.Profiler.Snapshot.Interface
{
  public enum ExecutionSectionType
  {
    /// <summary>
    /// The profiled program: its command line, profiling type, start, duration and exit code.
    /// </summary>
    Info = 1,
    CallTree = 2,

    /// <summary>
    /// One event a thread: when it was first and last seen and its CPU time.
    /// </summary>
    TimelineEvents = 3
  }
}
