/*
 * Publishes this snapshot's details as remote properties: its presentable name, its type as
 * "Sampling" or "Tracing", and its last saved full path. ComparisonSnapshot reads the type of
 * other instances and checks it against these same constants to decide whether they can be
 * compared.
 */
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
  [SnapshotComponent("", Instantiation.ContainerSyncPrimaryThread)]
  public class SnapshotRemoteProperties
  {
    public const string SamplingMode = "Sampling";
    public const string TracingMode = "Tracing";

    public SnapshotRemoteProperties(Lifetime lifetime,
      [NotNull] PerformanceSnapshot snapshot, 
      [NotNull] IRemotePropertyRegistrator remotePropertyRegistrator,
      [NotNull] ILegacyRemotePropertyRegistrator legacyRemotePropertyRegistrator)
    {
      if (snapshot == null) throw new ArgumentNullException("snapshot");
      if (remotePropertyRegistrator == null) throw new ArgumentNullException("remotePropertyRegistrator");

      // Registered as getters rather than values, unlike the path below.
      legacyRemotePropertyRegistrator.Register(lifetime, "Snapshot", () => snapshot.PresentableName());
      legacyRemotePropertyRegistrator.Register(lifetime, "SnapshotType", () => snapshot.IsSamplingMode ? SamplingMode : TracingMode);
      // The path is read once, here, into a new property named "SnapshotPath" that is registered
      // under the key "SnapshotFullPath".
      remotePropertyRegistrator.RegisterProperty(lifetime, "SnapshotFullPath", new Property<string>("SnapshotPath", snapshot.LastSavedLocation.FullPath));
    }
  }
}
