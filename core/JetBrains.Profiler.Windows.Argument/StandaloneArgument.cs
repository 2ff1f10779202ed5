using JetBrains.Profiler.Configuration;

namespace JetBrains.Profiler.Windows.Argument
{
  /// <summary>
  /// A program started by the profiler.
  /// </summary>
  public class StandaloneArgument : IArgument
  {
    public string FileName { get; set; }
    public string Arguments { get; set; }
    public string WorkingDirectory { get; set; }
  }
}
