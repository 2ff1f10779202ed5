/*
 * Gathers the shell components passed to the constructor into one list, without the nulls, which
 * DotTraceHomeScopeBase then registers under each component's type and interfaces. The list
 * follows the constructor's array order, and a subclass can append more instances through AddTreat
 * after those. Treats exposes the list itself rather than a copy, so everything added later also
 * reaches the scope if it enumerates afterwards.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.Components;
using JetBrains.Application.Environment;
using JetBrains.Application.Environment.Components;
using JetBrains.Application.Environment.RunsProducts;
using JetBrains.Application.FileSystemTracker;
using JetBrains.Application.License2;
using JetBrains.Application.Settings;
using JetBrains.Application.Settings.Storage.DefaultBody;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.Actions.ActionManager;
using JetBrains.Application.UI.Components;
using JetBrains.Application.UI.Components.UIApplication;
using JetBrains.Application.UI.Controls.FileSystem;
using JetBrains.Application.UI.Help;
using JetBrains.Application.BuildScript.Application;
using JetBrains.Common.SnapshotManagement;
using JetBrains.Common.UI.WPF.UIInteractive;
using JetBrains.Common.Util.Shell.IconExtractor;
using JetBrains.Common.Util.ViewModel.ModalWindows;
using JetBrains.dotTrace.Home.Presentation.FUS;
using JetBrains.dotTrace.Home.Presentation.Scoping;
using JetBrains.DotTrace.Features.ShellComponents.BothSides.Settings;
using JetBrains.DotTrace.Sessions;
using JetBrains.DotTrace.Sessions.ShellComponents.InrenalLauncher;
using JetBrains.Profiler;
using JetBrains.Profiler.Home.Presentation.Common.Controls.Dialogs;
using JetBrains.Profiler.Home.Presentation.FUS;
using JetBrains.Profiler.Home.Presentation.Services;
using JetBrains.UI.Wpf;
using JetBrains.UsageStatistics.FUS.EventLog;

namespace JetBrains.dotTrace.Home.GUI.WPF
{
  /// <summary>
  /// The shell's components that the profiler's home scopes hand on; an argument that is null is left
  /// out, and the scope makes its own (the dialog service) or goes without.
  /// </summary>
  public class DotTraceHomeScopeShellDependencies : IDotTraceHomeScopeShellDependencies
  {
    /// <summary>
    /// Holds only non-null instances, in the order they were added; duplicates are kept.
    /// </summary>
    private readonly List<object> myTreats = new List<object>();

    /// <summary>
    /// Each parameter is used here only to be added to the list.
    /// </summary>
    public DotTraceHomeScopeShellDependencies(IComponentContainer componentContainer, ISessionsCollection sessionsCollection,
      IShellLocks shellLocks, IThreading threading, ICommonFileDialogs commonFileDialogs, IAsyncCommonFileDialogs asyncCommonFileDialogs,
      ISettingsStore settingsStore, IFileSystemTracker fileSystemTracker, IIsApplicationActiveState applicationActiveState,
      ProductConfigurations productConfigurations, InternKeyPathComponent internKeyPathComponent,
      IAnyProductSettingsLocation anyProductSettingsLocation, IPlatformResourceDictionary platformResourceDictionary,
      ISettingsFactory settingsFactory, IHostManager hostManager, HostInfo hostInfo,
      IDotTraceSnapshotsSettingsProvider snapshotsSettingsProvider, ILicense2CheckComponent license2CheckComponent,
      ApplicationShutdownRequests applicationShutdownRequests, IHostXmlResurrector hostXmlResurrector,
      IModalDialogController modalDialogController, IMainWindow mainWindow, IWindowBranding windowBranding,
      IApplicationModalState applicationModalState, DotTraceProfilerProductSettings profilerProductSettings,
      IAsyncAppIconExtractor appIconExtractor, [CanBeNull] IMainWindowStateService mainWindowStateService,
      ShowOnlineHelpHandler showOnlineHelpHandler, TopLevelControlFactory topLevelControlFactory, IActionManager actionManager,
      FeatureUsageLogger featureUsageLogger, [CanBeNull] IDialogService dialogService,
      IProfilerHomeUsagesCollector homeUsagesCollector, IDotTraceHomeUsagesCollector dotTraceHomeUsagesCollector,
      IDotTraceProfilingSessionExtraInfoDataHolder extraInfoHolder, [CanBeNull] IJetBrainsResourceMappingProvider resourceMappingProvider,
      IRecentSnapshotsUtils recentSnapshotsUtils)
    {
      // The array order sets the list order and so the order in which the scope registers the
      // instances. A component passed under two parameters appears twice.
      foreach (var treat in new object[]
               {
                 componentContainer, sessionsCollection, shellLocks, threading, commonFileDialogs, asyncCommonFileDialogs,
                 settingsStore, fileSystemTracker, applicationActiveState, productConfigurations, internKeyPathComponent,
                 anyProductSettingsLocation, platformResourceDictionary, settingsFactory, hostManager, hostInfo,
                 snapshotsSettingsProvider, license2CheckComponent, applicationShutdownRequests, hostXmlResurrector,
                 modalDialogController, mainWindow, windowBranding, applicationModalState, profilerProductSettings,
                 appIconExtractor, mainWindowStateService, showOnlineHelpHandler, topLevelControlFactory, actionManager,
                 featureUsageLogger, dialogService, homeUsagesCollector, dotTraceHomeUsagesCollector, extraInfoHolder,
                 resourceMappingProvider, recentSnapshotsUtils
               })
        AddTreat(treat);
    }

    /// <summary>
    /// Returns the live list, not a copy: instances added later show up, and adding while a caller
    /// is enumerating makes the list throw.
    /// </summary>
    public IEnumerable<object> Treats => myTreats;

    /// <summary>
    /// Protected so that a subclass can add instances of its own, which come after the
    /// constructor's.
    /// </summary>
    protected void AddTreat([CanBeNull] object instance)
    {
      // The scope calls GetType on each treat, which would throw on null; dropping nulls here
      // prevents that.
      if (instance != null) myTreats.Add(instance);
    }
  }
}
