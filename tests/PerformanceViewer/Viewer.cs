/*
 * Builds a headless copy of the viewer's component model for the tests. A static part catalog
 * spans four assemblies, and an environment container is seeded with hand-made instances. A shell
 * container lives on the lifetime that ApplicationShutdownRequests owns. Components are registered
 * from the catalog's active zones, with StandaloneSnapshotManagerUi left out so the Dialogs
 * instance answers the snapshot manager's prompts; both containers are then composed.
 * WriteSnapshot produces files with an info section and a call tree section, RunQueued pumps the
 * main-thread queue, and Dispose terminates the root lifetime.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using JetBrains.Application;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Application.Catalogs;
using JetBrains.Application.Components;
using JetBrains.Application.DataContext;
using JetBrains.Application.Environment;
using JetBrains.Application.Hosting;
using JetBrains.Application.Interop.NativeHook;
using JetBrains.Application.Progress;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Components;
using JetBrains.Application.UI.Components.Theming;
using JetBrains.dotTrace.BuildScript;
using JetBrains.dotTrace.Snapshot.Performance.Section;
using JetBrains.dotTrace.SnapshotsManagement;
using JetBrains.dotTrace.Viewer.Components;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Snapshot.Interface;
using JetBrains.Profiler.Snapshot.Performance.Sections;
using JetBrains.Profiler.Snapshot.Storage;
using JetBrains.Profiler.Snapshot.Storage.Sections;
using JetBrains.SourceView.ViewModels.ShellComponents;
using JetBrains.Util;
using JetBrains.Util.Logging;

namespace Tests.PerformanceViewer
{
  /// <summary>
  /// The viewer's environment and shell containers as its start builds them, over the part's,
  /// core's and the platform's components, with dialogs that answer from fields.
  /// </summary>
  internal sealed class Viewer : IDisposable
  {
    /// <summary>
    /// The layout managers need WPF's window states, which Mono has not; the tab views need the
    /// main window's document tabs.
    /// </summary>
    public static readonly PartCatalog Catalog = new PartCatalog(
      new[] {typeof(SnapshotRemoteProperties), typeof(SnapshotManager), typeof(JetHost), typeof(OpenInVisualStudioComponent)}.SelectMany(t => LoadableTypes(t.Assembly))
        .Where(t => !t.Name.EndsWith("LayoutSettingsManager") && t.Name != "PerformanceTabViews"));

    /// <summary>
    /// Root lifetime: the environment container and the shutdown requests' nested lifetime hang
    /// from it, so Dispose ends both.
    /// </summary>
    private readonly LifetimeDefinition myLifetime = new LifetimeDefinition();

    /// <summary>
    /// Runs once per process, before any instance reads Catalog.ActiveZones, so every Viewer sees
    /// the same activated zones.
    /// </summary>
    static Viewer() => Catalog.GetActiveZones(typeof(IDotTraceEnvironmentZone));

    /// <summary>
    /// The assembly's types but those that cannot load under Mono (the WPF views), which the host
    /// skips too.
    /// </summary>
    private static IEnumerable<Type> LoadableTypes(Assembly assembly)
    {
      // GetTypes throws ReflectionTypeLoadException when some types fail to load. The exception's
      // Types array holds null in their places, so only the non-null entries are kept.
      try
      {
        return assembly.GetTypes();
      }
      catch (ReflectionTypeLoadException e)
      {
        return e.Types.Where(t => t != null);
      }
    }

    /// <summary>
    /// The arguments reach components only through the registered ProductCommandLine.
    /// </summary>
    public Viewer(params string[] args)
    {
      var environment = new ComponentContainer(myLifetime.Lifetime, "Environment");
      // The shutdown requests get a nested lifetime, and their ShellLifetime becomes the shell
      // container's lifetime, so an exit request ends the shell, as
      // ExitWaitsForTheTemporarySnapshotsAnswer checks through IsAlive.
      Shutdown = new ApplicationShutdownRequests(myLifetime.Lifetime.CreateNested());
      // Hand-made instances are registered ahead of the catalog's environment components, which
      // may depend on them. UiApplication offers threading but no main window, hooks or theming.
      foreach (var instance in new object[]
                 {Catalog, Threading, Shutdown, Logger.GetLogger("Viewer"), new ProductCommandLine(args), Ui, new UiApplication(Threading),
                  HostInfo.CreateForCurrentWave("Test"), new ApplicationPackages()})
        environment.RegisterInstance(instance);
      environment.Register(Catalog.GetComponents<EnvironmentComponentAttribute>(Catalog.ActiveZones));
      // The shell's parent is the environment, so shell components can resolve environment ones,
      // including Dialogs.
      Shell = new ComponentContainer(Shutdown.ShellLifetime, "Shell", environment);
      Shell.Register(Catalog.GetComponents<ShellComponentAttribute>(Catalog.ActiveZones).Where(t => t != typeof(StandaloneSnapshotManagerUi)));
      // The environment is composed before the shell, whose components draw on it.
      environment.Compose();
      Shell.Compose();
    }

    /// <summary>
    /// Property initializers run before the constructor body, so Threading and Ui already exist
    /// when the constructor registers them.
    /// </summary>
    public JetThreading Threading { get; } = new JetThreading();
    public Dialogs Ui { get; } = new Dialogs();
    public ApplicationShutdownRequests Shutdown { get; }
    public ComponentContainer Shell { get; }
    /// <summary>
    /// Resolved from the shell on every access, so it fails once the shell's lifetime has ended.
    /// </summary>
    public ISnapshotManager Manager => Shell.GetComponent<ISnapshotManager>();

    /// <summary>
    /// Creates a new data context on each call.
    /// </summary>
    public IDataContext Context() => Shell.GetComponent<DataContexts>().CreateContext();

    /// <summary>
    /// Runs what is queued to the main thread.
    /// </summary>
    public void RunQueued()
    {
      // A fresh lifetime bounds the dispatcher run; the "Stop" item queued behind earlier work
      // terminates it, ending Run.
      var done = new LifetimeDefinition();
      Threading.Queue(Lifetime.Eternal, "Stop", done.Terminate);
      Threading.Dispatcher.Run(done.Lifetime);
    }

    public void Dispose() => myLifetime.Terminate();

    /// <summary>
    /// A snapshot as the profiler writes it: the program, then its call tree.
    /// </summary>
    public static FileSystemPath WriteSnapshot(string path, uint magic = SnapshotUtil.PerformanceMagic, int callTreeVersion = 2,
      params CallTreeRecord[] nodes)
    {
      var index = FileSystemPath.Parse(path);
      Directory.CreateDirectory(index.Parent.FullPath);
      // With no nodes given, a two-record tree is written: "app" with first value -1, then "Thread
      // 1" with first value 0.
      if (nodes.Length == 0) nodes = new[] {new CallTreeRecord(-1, "app", 2000, 1), new CallTreeRecord(0, "Thread 1", 1500, 1)};
      // Disposing the writer at the end of the using block finishes the file before the path is
      // returned.
      using (var writer = SnapshotUtil.Create(index, magic))
      {
        // The info section records program "app" with arguments "-x" and sampling profiling, which
        // later surface in exception reports and published properties.
        writer.AddSection(ExecutionSectionType.Info, SnapshotInfoSection.CurrentVersion,
          new SnapshotInfoSection {FileName = "app", Arguments = "-x", ProfilingType = "Sampling"}.Write);
        // callTreeVersion lets a caller write the call tree section under another version than 2.
        writer.AddSection(ExecutionSectionType.CallTree, callTreeVersion, w => CallTreeSection.Write(w, nodes));
      }
      return index;
    }

    /// <summary>
    /// Answers the snapshot manager's dialogs from settable properties and collects errors instead
    /// of showing them.
    /// </summary>
    public sealed class Dialogs : ISnapshotManagerUi
    {
      public List<string> Errors { get; } = new List<string>();
      public FileSystemPath OpenTarget { get; set; }
      public FileSystemPath SaveTarget { get; set; }

      public bool? CanCloseSnapshotRequest() => null;
      /// <summary>
      /// Stored as "message|description"; a null description concatenates as an empty string.
      /// </summary>
      public void ShowError(string errorStr, string description = null) => Errors.Add(errorStr + "|" + description);
      public FileSystemPath OpenSnapshotDialog() => OpenTarget;
      public FileSystemPath SaveSnapshotDialog(string preferredName) => SaveTarget;

      /// <summary>
      /// Runs the task at once on the calling thread with a no-op progress indicator and reports
      /// success.
      /// </summary>
      public bool ExecuteTask(string taskName, Action<IProgressIndicator> task)
      {
        task(NullProgressIndicator.Create());
        return true;
      }
    }

    private sealed class UiApplication : IUIApplication
    {
      public UiApplication(IThreading threading) { Threading = threading; }

      public IThreading Threading { get; }
      public IMainWindow MainWindow => null;
      public IWindowsHookManager WindowsHookManager => null;
      public IColorThemeManager Theming => null;
      public IWindowBranding WindowBranding => null;
    }
  }
}
