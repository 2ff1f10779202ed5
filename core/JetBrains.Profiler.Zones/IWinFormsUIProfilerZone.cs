/*
 * An empty marker interface that extends IZone and declares no members.
 */
using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.Profiler.Zones
{
  public interface IWinFormsUIProfilerZone : IZone
  {
  }
}
