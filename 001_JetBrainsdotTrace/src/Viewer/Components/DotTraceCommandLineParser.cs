/*
 * On startup, queues opening of the snapshot named by the first non-keyed command-line argument,
 * passing the optional SnapshotName and Reason keys, and requests shutdown if opening reports
 * failure.
 */
using System;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.Environment;
using JetBrains.Application.Hosting;
using JetBrains.Application.Parts;
using JetBrains.Application.Threading;
using JetBrains.dotTrace.Viewer.Impl;
using JetBrains.Lifetimes;
using JetBrains.Util;

namespace JetBrains.dotTrace.Viewer.Components
{
  [ShellComponent(Instantiation.ContainerSyncPrimaryThread)]
  public class DotTraceCommandLineParser
  {
    public DotTraceCommandLineParser(Lifetime lifetime, IProductCommandLine commandLine, IThreading threading,
      [NotNull] SnapshotOpener opener, [NotNull] ApplicationShutdownRequests shutdownRequests)
    {
      // With no positional arguments the constructor does nothing.
      if (commandLine.NonKeyedParameters.Count <= 0)
        return;

      var snapshotPath = FileSystemPath.TryParse(commandLine.NonKeyedParameters[0]);
      var presentableSnapshotName = commandLine.TryGetKeyValue(@"SnapshotName");
      var reason = commandLine.TryGetKeyValue(@"Reason");

      if (!snapshotPath.IsNullOrEmpty())
      {
        // Opening is queued under the component's lifetime instead of running inside the
        // constructor.
        threading.Queue(
          lifetime,
          "Open",
          () =>
          {
            if (!opener.Open(snapshotPath, presentableSnapshotName, reason))
            {
              // A false result from Open ends the application with the SUCCESS status.
              shutdownRequests.ShutdownRequested(ApplicationShutdownRequests.ShutdownErrorStatus.SUCCESS);
            }
          });
      }
    }
  }
}
