using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Application.Parts;
using JetBrains.Util;

namespace JetBrains.Common.Util.Shell.Viewers
{
  [ZoneMarker]
  public class ZoneMarker : IRequire<IViewerOpenerZone>
  {
  }

  /// <summary>
  /// Opens a snapshot in the viewer, which is installed beside this program.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class OpenSnapshotUtil
  {
    public const string ViewerFileName = "TimelineViewer.exe";

    [NotNull] private readonly IWindowBranding myWindowBranding;
    [NotNull] private readonly ILogger myLogger;

    public OpenSnapshotUtil([NotNull] IWindowBranding windowBranding, [NotNull] ILogger logger)
    {
      myWindowBranding = windowBranding;
      myLogger = logger;
    }

    /// <summary>
    /// Starts the viewer on the snapshot and does not wait for it; a viewer that cannot start gives a
    /// message.
    /// </summary>
    public void OpenInExternalViewerOrShowError([NotNull] FileSystemPath snapshot, [CanBeNull] string snapshotName, [NotNull] string reason)
    {
      var viewer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ViewerFileName);
      var arguments = $"\"{snapshot.FullPath}\" /Reason={reason}" + (snapshotName == null ? "" : $" \"/SnapshotName={snapshotName}\"");
      try
      {
        Process.Start(new ProcessStartInfo(viewer, arguments) {UseShellExecute = false});
        myLogger.Info($"Opening {snapshot.FullPath} in the viewer");
      }
      catch (Exception e) when (e is Win32Exception || e is IOException || e is InvalidOperationException)
      {
        MessageBox.ShowError($"Cannot open '{snapshot.FullPath}' in the viewer: {e.Message}", myWindowBranding.ProductDisplayName);
      }
    }
  }
}
