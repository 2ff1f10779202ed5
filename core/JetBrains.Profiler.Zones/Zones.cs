/*
 * Three empty marker interfaces extending IZone, one each for performance, timeline and the
 * profiler.
 */
using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.Profiler.Zones
{
  public interface IPerformanceProfilerZone : IZone
  {
  }

  public interface ITimelineProfilerZone : IZone
  {
  }

  public interface IProfilerZone : IZone
  {
  }
}
