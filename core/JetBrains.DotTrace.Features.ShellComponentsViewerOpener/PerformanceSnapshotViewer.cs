/*
 * Looks up the other running viewers through IRemoteInstanceManager by the snapshot path they
 * publish. It either logs that one has the snapshot open or starts this program's entry executable
 * on it. The static check also requires that the viewer publish the legacy kind.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Common.Util.Shell.ViewerHelpers;
using JetBrains.Util;

namespace JetBrains.DotTrace.Features.ShellComponentsViewerOpener
{
  /// <summary>
  /// Shows a snapshot in another viewer: the one that has it open already, or a new one.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class PerformanceSnapshotViewer
  {
    /// <summary>
    /// Property name and value that a viewer publishes to mark its kind, read by
    /// IsOpenedInStandaloneLegacyViewer.
    /// </summary>
    public const string ViewerKind = "ViewerKind";
    public const string LegacyViewerKind = "Legacy";

    [NotNull] private readonly IRemoteInstanceManager myInstances;
    [NotNull] private readonly ILogger myLogger;

    public PerformanceSnapshotViewer([NotNull] IRemoteInstanceManager instances, [NotNull] ILogger logger)
    {
      myInstances = instances;
      myLogger = logger;
    }

    public void Open([NotNull] FileSystemPath indexFile)
    {
      // Matching uses exact string equality, so a path that differs only in case counts as another
      // snapshot.
      var running = myInstances.OtherInstances.FirstOrDefault(i => i.TryGetProperty(RemoteInstancesManagerEx.SnapshotFullPath) == indexFile.FullPath);
      if (running != null)
      {
        // The running viewer is only logged, not brought forward.
        myLogger.Info($"{indexFile.FullPath} is open in the viewer process {running.ProcessId}");
        return;
      }
      // GetEntryAssembly can return null, and then nothing is started or logged.
      var viewer = Assembly.GetEntryAssembly()?.Location;
      if (viewer == null) return;
      // Does not wait for the started process.
      Process.Start(new ProcessStartInfo(viewer, $"\"{indexFile.FullPath}\"") {UseShellExecute = false});
    }

    /// <summary>
    /// A running viewer of this kind shows the snapshot.
    /// </summary>
    public static bool IsOpenedInStandaloneLegacyViewer([NotNull] IRemoteInstanceManager instances, [NotNull] FileSystemPath indexFile) =>
      instances.OtherInstances.Any(i => i.TryGetProperty(ViewerKind) == LegacyViewerKind &&
                                        i.TryGetProperty(RemoteInstancesManagerEx.SnapshotFullPath) == indexFile.FullPath);
  }
}
