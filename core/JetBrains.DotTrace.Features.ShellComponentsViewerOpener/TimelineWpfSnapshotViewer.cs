/*
 * Passes a snapshot to OpenSnapshotUtil, which starts the viewer executable beside this program or
 * shows an error.
 */
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Common.Util.Shell.Viewers;
using JetBrains.Util;

namespace JetBrains.DotTrace.Features.ShellComponentsViewerOpener
{
  /// <summary>
  /// Hands a snapshot to the timeline viewer.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class TimelineWpfSnapshotViewer
  {
    private readonly OpenSnapshotUtil myOpenSnapshotUtil;

    public TimelineWpfSnapshotViewer(OpenSnapshotUtil openSnapshotUtil) { myOpenSnapshotUtil = openSnapshotUtil; }

    /// <summary>
    /// A null reason becomes the literal "int", which ends up in the viewer's /Reason= argument.
    /// </summary>
    public void Open(FileSystemPath indexFile, string snapshotName, string reason) =>
      myOpenSnapshotUtil.OpenInExternalViewerOrShowError(indexFile, snapshotName, reason ?? "int");
  }
}
