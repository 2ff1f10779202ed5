using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.Profiler.Zones
{
  /// <summary>
  /// The profiler's WPF user interface.
  /// </summary>
  public interface IWpfUIProfilerZone : IZone
  {
  }
}
