using System;
using System.Threading;
using JetBrains.Application;
using JetBrains.Application.Threading;
using JetBrains.Common.SnapshotManagement.Statistics;
using JetBrains.Common.Util.Shell.ConsoleHelpers;
using JetBrains.Common.Util.Shell.Viewers;
using JetBrains.DataFlow;
using JetBrains.DotTrace.Sessions;
using JetBrains.DotTrace.Sessions.ShellComponents;
using JetBrains.DotTrace.Sessions.ShellComponents.InrenalLauncher;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Configuration;
using JetBrains.Profiler.InternalLauncher;
using JetBrains.Profiler.Windows.Argument;
using JetBrains.Profiler.Windows.Info;
using JetBrains.Util.Logging;
using Xunit;

namespace Tests.ControllerWindow
{
  public class SessionControllerTests
  {
    /// <summary>
    /// A single object acts as the UI factory, the controller UI and the session error handler, and
    /// it is passed to the launcher twice.
    /// </summary>
    private sealed class Factory : InternalLauncherUiFactoryBase, IInternalLauncherUi, ISessionErrorsHandler
    {
      public Factory() : base(Lifetime.Eternal, new JetThreading(), null, new ApplicationShutdownRequests(new LifetimeDefinition())) { }

      public InternalLauncherControllerParams Parameters;
      public Lifetime Session;

      protected override IInternalLauncherUi CreateUiController(InternalLauncherControllerParams parameters)
      {
        Parameters = parameters;
        return this;
      }

      public void Run(Lifetime profilingLifetime) => Session = profilingLifetime;

      /// <summary>
      /// Throwing makes a failed start show up as an exception in the test instead of being lost.
      /// </summary>
      public void StartProfilingFailed(string message) => throw new InvalidOperationException(message);
    }

    [Fact]
    public void EachSessionGetsAControllerThatLivesUntilTheProgramEnds()
    {
      var factory = new Factory();
      var sessions = new ProfilingSessionsCollection();
      var ended = new ManualResetEventSlim();
      // The event is set as soon as HasProfilingSession turns false, which means the started
      // process has ended.
      sessions.HasProfilingSession.Subscribe(Lifetime.Eternal, running => { if (!running) ended.Set(); }, false);
      var launcher = new DotTraceSessionLauncher(sessions, factory, new ConsoleApplicationExitCode[0], new OpenSnapshotUtil[0], Logger.GetLogger("test"), factory, null);

      launcher.StartNewSession(new ProfileConfiguration
      {
        Argument = new StandaloneArgument {FileName = "/bin/sleep", Arguments = "0.2"},
        Info = new TimelineInfo()
      }, SnapshotOpenReason.AbAfterProfiling);

      // The title is the executable's file name with its directory removed: "/bin/sleep" gives
      // "sleep".
      Assert.Equal(("sleep", "/bin/sleep", "0.2"), (factory.Parameters.Title, factory.Parameters.FileName, factory.Parameters.Arguments));
      Assert.True(factory.Session.IsAlive);
      // The wait allows up to 30 seconds for a 0.2 second sleep to finish. Once it has, the
      // lifetime given to Run must have ended.
      Assert.True(ended.Wait(30000));
      Assert.False(factory.Session.IsAlive);
    }

    /// <summary>
    /// Serves as its own controller window: CreateWindow returns this object, and Show only counts
    /// calls.
    /// </summary>
    private sealed class Ui : InternalLauncherUiBase, IControllerWindow
    {
      public Ui(IThreading threading)
        : base(new InternalLauncherControllerParams(), threading, new Property<bool>("AlwaysOnTop"), new Property<bool>("Details"), null, null) { }

      public int Shown;

      public bool Topmost { get; set; }

      public void Show() => Shown++;

      protected override IControllerWindow CreateWindow(Lifetime profilingLifetime, ControllerVM cvm) => this;
    }

    /// <summary>
    /// The window is made by the main loop, so a session started during the host's start gets it
    /// after every component made at start (the one that merges its templates too).
    /// </summary>
    [Fact]
    public void TheControllerWindowIsMadeByTheMainLoop()
    {
      var threading = new JetThreading();
      var ui = new Ui(threading);
      var loop = new LifetimeDefinition();

      ui.Run(new LifetimeDefinition().Lifetime);
      // Right after Run nothing has been shown, because making the window is queued to the
      // dispatcher.
      Assert.Equal(0, ui.Shown);

      // This termination is queued after the work Run queued, so the loop handles the window first
      // and then stops; Run(loop.Lifetime) returns once the loop's lifetime ends.
      threading.Dispatcher.BeginInvoke("end", loop.Terminate);
      threading.Dispatcher.Run(loop.Lifetime);
      Assert.Equal(1, ui.Shown);
    }
  }
}
