/*
 * Drives a whole profiling run from its constructor: it parses the process command line into
 * ProfileOptions, turns them into a ProfileConfiguration and starts a new profiling session.
 * Before the session starts, it subscribes to the sessions collection so that a shutdown request
 * is queued once no profiling session remains. A parse that yields no options, a command-line
 * error and any other exception each end in a shutdown request, and help or error text is shown in
 * a message box first.
 */
#region Using Directives

using System;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.Environment;
using JetBrains.Application.Hosting;
using JetBrains.Application.Parts;
using JetBrains.Application.Threading;
using JetBrains.Common.SnapshotManagement.Statistics;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Common.Util.Shell.Viewers;
using JetBrains.DotTrace.Sessions;
using JetBrains.DotTrace.Sessions.ShellComponents.InrenalLauncher;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Configuration;
using JetBrains.Profiler.Configuration.Info;
using JetBrains.Profiler.Configuration.Options;
using JetBrains.Profiler.Windows.Argument;
using JetBrains.Profiler.Windows.HostParameters;
using JetBrains.Profiler.Windows.Info;
using JetBrains.Profiler.Windows.Options;
using JetBrains.Util;
using JetBrains.Util.CommandLineMapper;
using JetBrains.Util.Concurrency;
using JetBrains.Util.Diagnostics;
using JetBrains.Util.Logging;
using ProfileType = JetBrains.DotTraceLauncher.ShellComponents.ProfileOptions.ProfileType;

#endregion

namespace JetBrains.DotTraceLauncher.ShellComponents
{
  [ShellComponent(Instantiation.ContainerSyncPrimaryThread)]
  public sealed class RunApplication
  {
    public RunApplication([NotNull] Lifetime lifetime, [NotNull] ILogger logger, [NotNull] ApplicationShutdownRequests shutdown,
      [NotNull] DotTraceSessionLauncher sessionLauncher, [NotNull] OpenSnapshotUtil openSnapshotUtil,
      [NotNull] ISessionsCollection sessionsCollection, [NotNull] IThreading threading)
    {
      if (logger == null) throw new ArgumentNullException(nameof(logger));
      if (shutdown == null) throw new ArgumentNullException(nameof(shutdown));
      if (sessionLauncher == null) throw new ArgumentNullException(nameof(sessionLauncher));
      if (openSnapshotUtil == null) throw new ArgumentNullException(nameof(openSnapshotUtil));
      if (sessionsCollection == null) throw new ArgumentNullException(nameof(sessionsCollection));
      if (threading == null) throw new ArgumentNullException(nameof(threading));

      logger.CatchAsOuterDataError(() =>
      {
        // Declared outside the try so the CommandLineException handler can add whatever usage text
        // the parser produced.
        string helpMessage = null;
        try
        {
          var profileOptions =
            ParserHelpers.ParseOptions<ProfileOptions>(Environment.CommandLine, out helpMessage);
          // No options without an exception means there is nothing to profile, as with a help
          // request: any help text is shown and the app shuts down before a session is built.
          if (profileOptions == null)
          {
            if (!StringUtil.IsEmpty(helpMessage)) ShowDialog("Help", helpMessage);
            shutdown.ShutdownRequested(ApplicationShutdownRequests.ShutdownErrorStatus.Normal);
            return;
          }

          // The null-conditional access leaves FileName or WorkingDirectory null when the option
          // is absent; work-dir is optional.
          var argument = new StandaloneArgument
          {
            FileName = profileOptions.Application?.FullPath,
            Arguments = profileOptions.Arguments,
            WorkingDirectory = profileOptions.WorkingDirectory?.FullPath
          };

          // Core logs are all turned on when enable_core_logs is set and otherwise left null;
          // ControlKind is None, and the elevation dialog may be shown.
          var profileConfiguration = new ProfileConfiguration
          {
            Argument = argument,
            Info = ProfileTypeToInfo(profileOptions.ProfileTypeOption),
            HostParameters =
              new LocalHostParameters
              {
                CanShowElevationDialog = true
              },
            HostOptions =
              new HostOptions
              {
                ReprofileDisableReason = ReprofileDisableReason.Hide // Reprofile option will be hidden
              },
            CoreOptions =
              new CoreOptions
              {
                ControlKind = ControlKind.None, CoreLogMask = profileOptions.Internal.EnableCoreLogs ? CoreLogMask.All : null
              }
          };

          // Subscribed before StartNewSession so the change to no session is caught; a false value
          // queues the shutdown on the lifetime instead of requesting it inside the callback.
          sessionsCollection.HasProfilingSession.Subscribe(lifetime, hasSession =>
          {
            if (!hasSession)
            {
              threading.Queue(lifetime, "AppBrowserSessionLauncher::FinishSession", () =>
              {
                shutdown.ShutdownRequested(ApplicationShutdownRequests.ShutdownErrorStatus.Normal);
              });
            }
          }, false);

          sessionLauncher.StartNewSession(profileConfiguration, SnapshotOpenReason.AbAfterProfiling);
        }
        catch (CommandLineException e)
        {
          ShowDialog(e.Message, helpMessage);
          shutdown.ShutdownRequested(ApplicationShutdownRequests.ShutdownErrorStatus.Normal);
        }
        catch (Exception e)
        {
          // After the dialog and shutdown request, the exception is rethrown to the
          // CatchAsOuterDataError wrapper around this block.
          ShowDialog(e.Message, null);
          shutdown.ShutdownRequested(ApplicationShutdownRequests.ShutdownErrorStatus.Normal);
          throw;
        }
      });
    }

    private static void ShowDialog(string shortMessage, [CanBeNull] string helpMessage = null)
    {
      // When help text is present, the two parts are joined by a newline: a short message "Help"
      // and help text "usage" become "Help", a newline, then "usage". A null help message leaves
      // the short message alone.
      var combineMessages = helpMessage == null ? shortMessage : $"{shortMessage}\n{helpMessage}";
      MessageBox.ShowError(combineMessages, "dotTrace");
    }

    private static IInfo ProfileTypeToInfo(ProfileType profileType)
    {
      switch (profileType)
      {
        case ProfileType.Sampling:
          return new PerformanceInfo {MeasureType = MeasureType.Sampling};
        case ProfileType.Tracing:
          return new PerformanceInfo {MeasureType = MeasureType.Tracing};
        case ProfileType.LineByLine:
          return new PerformanceInfo {MeasureType = MeasureType.LineByLine};
        case ProfileType.Timeline:
          return new TimelineInfo();
        // A value outside the enum throws here, and the general catch above turns that into a
        // dialog, a shutdown request and a rethrow.
        default:
          throw new ArgumentOutOfRangeException(nameof(profileType), profileType, null);
      }
    }
  }
}
