using JetBrains.Profiler.Configuration;

namespace JetBrains.Profiler.Windows.HostParameters
{
  /// <summary>
  /// The program runs on this machine.
  /// </summary>
  public class LocalHostParameters : IHostParameters
  {
    public bool CanShowElevationDialog { get; set; }
  }
}
