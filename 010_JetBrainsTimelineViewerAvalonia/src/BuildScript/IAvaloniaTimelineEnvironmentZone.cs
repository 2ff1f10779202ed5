using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Common.Util.Shell;

namespace JetBrains.TimelineViewer.Avalonia.BuildScript
{
  /// <summary>
  /// The environment zone of the timeline viewer: an Avalonia application that shares the
  /// profiler's common components.
  /// </summary>
  public interface IAvaloniaTimelineEnvironmentZone : IAvaloniaUIEnvZone, IDotCommonSharedZone
  {
  }
}
