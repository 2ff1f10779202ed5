/*
 * Profiling-kind info records; only the performance one carries a measure type.
 */
using JetBrains.Profiler.Configuration.Info;

namespace JetBrains.Profiler.Windows.Info
{
  public class PerformanceInfo : IInfo
  {
    public MeasureType MeasureType { get; set; }
  }

  public class TimelineInfo : IInfo
  {
  }
}
