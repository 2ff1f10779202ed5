using JetBrains.Application.Components;
using JetBrains.Util.Logging;

namespace JetBrains.DotTrace.Features.ActivityTracking
{
  /// <summary>
  /// Records what the user did; the usage statistics send nothing out, so the record goes to the log.
  /// </summary>
  public static class ActivityTrackingManagerHelper
  {
    public static void TrackRunAction(IComponentContainer container, string action, string value) =>
      Logger.LogMessage($"Action {action}: {value}");
  }
}
