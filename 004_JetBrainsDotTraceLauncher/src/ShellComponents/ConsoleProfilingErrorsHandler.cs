/*
 * Changes what happens when profiling fails to start: the message is logged as an error and
 * application shutdown is requested, while the window branding is only passed on to the base
 * handler.
 */
#region Using Directives

using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.Environment;
using JetBrains.Application.Parts;
using JetBrains.DotTrace.Sessions.ShellComponents;
using JetBrains.Util;

#endregion

namespace JetBrains.DotTraceLauncher.ShellComponents
{
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class ConsoleProfilingErrorsHandler : MessageBoxErrorsHandler
  {
    [NotNull] private readonly ApplicationShutdownRequests myShutdown;
    [NotNull] private readonly ILogger myLogger = JetBrains.Util.Logging.Logger.GetLogger<ConsoleProfilingErrorsHandler>();

    public ConsoleProfilingErrorsHandler([NotNull] IWindowBranding windowBranding,
      [NotNull] ApplicationShutdownRequests shutdown)
      : base(windowBranding)
    {
      myShutdown = shutdown;
    }

    protected override void OnStartProfilingFailed(string message)
    {
      myLogger.Error(message);
      // Shutdown is requested with Normal status even on this failure path, so the process ends
      // right after the log entry.
      myShutdown.ShutdownRequested(ApplicationShutdownRequests.ShutdownErrorStatus.Normal);
    }
  }
}
