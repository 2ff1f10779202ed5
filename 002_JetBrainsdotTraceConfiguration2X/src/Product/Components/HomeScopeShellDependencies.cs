/*
 * Supplies the shell-level services that the dotTrace home scope needs, as a single shell
 * component. Its constructor takes every service by injection and forwards them, in order, to the
 * DotTraceHomeScopeShellDependencies base, filling two base slots with null. The
 * ConfigurationSerializer is not among the base arguments. It is handed to AddTreat in the
 * constructor body, after the base constructor has run. The class adds no members of its own, so
 * all behaviour beyond that call comes from the base.
 */
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.UI.Actions.ActionManager;
using JetBrains.Application.UI.Controls.FileSystem;
using JetBrains.Application.UI.Help;
using JetBrains.Application.Settings;
using JetBrains.Application.Parts;
using JetBrains.Application.Threading;
using JetBrains.Common.UI.WPF.UIInteractive;
using JetBrains.Application.Components;
using JetBrains.Application.Environment.RunsProducts;
using JetBrains.Application.Environment.Components;
using JetBrains.Application.FileSystemTracker;
using JetBrains.DotTrace.Sessions;
using JetBrains.Application.Settings.Storage.DefaultBody;
using JetBrains.Application.UI.Components;
using JetBrains.Common.SnapshotManagement;
using JetBrains.Common.UI.WPF;
using JetBrains.Common.Util.Shell;
using JetBrains.DotTrace.Features.ShellComponents.BothSides.Settings;
using JetBrains.Application.Environment;
using JetBrains.Application.License2;
using JetBrains.Application.StdApplicationUI;
using JetBrains.Common.Util.Shell.IconExtractor;
using JetBrains.Application.UI.Components.UIApplication;
using JetBrains.Application.Communication;
using JetBrains.Common.Util.ViewModel.ModalWindows;
using JetBrains.Application.StdApplicationUI.Licensing;
using JetBrains.dotTrace.Home.GUI.WPF;
using JetBrains.UsageStatistics.FUS.EventLog;
using JetBrains.UsageStatistics.FUS.EventLog.Fus;
using JetBrains.Lifetimes;
using JetBrains.dotTrace.Home.GUI.WPF.Assembler.Scoping;
using JetBrains.Profiler;
using JetBrains.Profiler.Configuration;
using JetBrains.Application.BuildScript.Application;
using JetBrains.DotTrace.Sessions.ShellComponents.InrenalLauncher;
using JetBrains.dotTrace.Home.Presentation.FUS;
using JetBrains.Profiler.Home.Presentation.FUS;
using JetBrains.UI.Wpf;

namespace JetBrains.dotTrace.Configuration2Xml.Product.Components
{
  [ShellComponent(Instantiation.ActivatedImplicitly)]
  public class HomeScopeShellDependencies : DotTraceHomeScopeShellDependencies
  {
    /// <summary>
    /// The base arguments are positional, so their order must match the base constructor exactly.
    /// The two literal nulls sit in the slot after appIconExtractor and in the slot after
    /// featureUsageLogger, and every other argument is passed through unchanged. Only
    /// resourceMappingProvider is marked CanBeNull, and it is forwarded as received. If a base
    /// parameter is added or removed, every later argument shifts. A null slot accepts any
    /// reference type, so a misplaced argument there would only show up through its type elsewhere.
    /// </summary>
    public HomeScopeShellDependencies
      ([NotNull] IComponentContainer componentContainer,
       [NotNull] ISessionsCollection sessionsCollection,
       [NotNull] IShellLocks shellLocks,
       [NotNull] IThreading threading,
       [NotNull] ICommonFileDialogs commonFileDialogs,
       [NotNull] IAsyncCommonFileDialogs asyncCommonFileDialogs,
       [NotNull] ISettingsStore settingsStore,
       [NotNull] IFileSystemTracker fileSystemTracker,
       [NotNull] IIsApplicationActiveState applicationActiveState,
       [NotNull] ProductConfigurations productConfigurations,
       [NotNull] InternKeyPathComponent internKeyPathComponent,
       [NotNull] IAnyProductSettingsLocation anyProductSettingsLocation,
       [NotNull] IPlatformResourceDictionary platformResourceDictionary,
       [NotNull] ISettingsFactory settingsFactory,
       [NotNull] IHostManager hostManager,
       [NotNull] JetBrains.Application.BuildScript.Application.HostInfo hostInfo,
       [NotNull] IDotTraceSnapshotsSettingsProvider snapshotsSettingsProvider,
       [NotNull] ILicense2CheckComponent license2CheckComponent,
       [NotNull] ApplicationShutdownRequests applicationShutdownRequests,
       [NotNull] IHostXmlResurrector hostXmlResurrector,
       [NotNull] IModalDialogController modalDialogController,
       [NotNull] IMainWindow mainWindow,
       [NotNull] IWindowBranding windowBranding,
       [NotNull] IApplicationModalState applicationModalState,
       [NotNull] DotTraceProfilerProductSettings profilerProductSettings,
       [NotNull] ConfigurationSerializer configurationSerializer,
       [NotNull] IAsyncAppIconExtractor appIconExtractor,
       [NotNull] ShowOnlineHelpHandler showOnlineHelpHandler,
       [NotNull] TopLevelControlFactory topLevelControlFactory,
       [NotNull] IActionManager actionManager,
       [NotNull] FeatureUsageLogger featureUsageLogger,
       [NotNull] IProfilerHomeUsagesCollector homeUsagesCollector,
       [NotNull] IDotTraceHomeUsagesCollector dotTraceHomeUsagesCollector,
       [NotNull] IDotTraceProfilingSessionExtraInfoDataHolder extraInfoHolder,
       [CanBeNull] IJetBrainsResourceMappingProvider resourceMappingProvider,
       [NotNull] IRecentSnapshotsUtils recentSnapshotsUtils) 
       : base(
         componentContainer, 
         sessionsCollection, 
         shellLocks, 
         threading, 
         commonFileDialogs,
         asyncCommonFileDialogs,
         settingsStore,
         fileSystemTracker,
         applicationActiveState, 
         productConfigurations, 
         internKeyPathComponent,
         anyProductSettingsLocation,
         platformResourceDictionary, 
         settingsFactory,
         hostManager, 
         hostInfo, 
         snapshotsSettingsProvider, 
         license2CheckComponent, 
         applicationShutdownRequests, 
         hostXmlResurrector,
         modalDialogController, 
         mainWindow, 
         windowBranding, 
         applicationModalState, 
         profilerProductSettings, 
         appIconExtractor, 
         null,
         showOnlineHelpHandler, 
         topLevelControlFactory, 
         actionManager, 
         featureUsageLogger, 
         null, 
         homeUsagesCollector, 
         dotTraceHomeUsagesCollector,
         extraInfoHolder, 
         resourceMappingProvider, 
         recentSnapshotsUtils)
    {
      // This is the only work done after base construction. configurationSerializer reaches the
      // object here rather than through the base arguments, so the base already holds every other
      // dependency when AddTreat receives it.
      AddTreat(configurationSerializer);
    }
  }
}
