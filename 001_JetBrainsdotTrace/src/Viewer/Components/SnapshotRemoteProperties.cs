using System;
using JetBrains.Annotations;
using JetBrains.Application.Parts;
using JetBrains.Common.Util.Shell.ViewerHelpers;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;
using JetBrains.dotTrace.SnapShotApi;
using JetBrains.dotTrace.SnapShotApi.Performance;

namespace JetBrains.dotTrace.Viewer.Components
{
  /// <summary>
  /// Publishes this snapshot's name, mode and saved path so other viewer instances can list it for
  /// comparison.
  /// </summary>
  [SnapshotComponent("", Instantiation.ContainerSyncPrimaryThread)]
  public class SnapshotRemoteProperties
  {
    public const string SamplingMode = "Sampling";
    public const string TracingMode = "Tracing";

    public SnapshotRemoteProperties(Lifetime lt,
      [NotNull] PerformanceSnapshot shot, 
      [NotNull] IRemotePropertyRegistrator remotePropertyRegistrator,
      [NotNull] ILegacyRemotePropertyRegistrator legacyRemotePropertyRegistrator)
    {
      if (shot == null) throw new ArgumentNullException("shot");
      if (remotePropertyRegistrator == null) throw new ArgumentNullException("remotePropertyRegistrator");

      legacyRemotePropertyRegistrator.Register(lt, "Snapshot", () => shot.PresentableName());
      // These strings must match what ComparisonSnapshot compares remote snapshot types against.
      legacyRemotePropertyRegistrator.Register(lt, "SnapshotType", () => shot.IsSamplingMode ? SamplingMode : TracingMode);
      // The path is captured once at registration; a later save to another location does not
      // update it.
      remotePropertyRegistrator.RegisterProperty(lt, "SnapshotFullPath", new Property<string>("SnapshotPath", shot.LastSavedLocation.FullPath));
    }
  }
}
