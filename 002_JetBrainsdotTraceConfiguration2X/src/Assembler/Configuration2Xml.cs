using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BeatyBit.Armature.Core;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.BuildScript.Application.Zones;
using JetBrains.Application.Parts;
using JetBrains.Common.ArmatureExtension;
using JetBrains.Common.UI.Shell;
using JetBrains.Common.Util.Shell;
using JetBrains.dotTrace.Configuration2Xml.Product.Components;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Home.Presentation.Interface.Services;
using JetBrains.Profiler.Home.Presentation.Models;
using JetBrains.Profiler.Home.Presentation.Services;
using JetBrains.Profiler.Home.Presentation.ViewModels.Interfaces;
using JetBrains.Profiler.Launcher;
using JetBrains.Util;
using JetBrains.Util.Media.Imaging;

namespace JetBrains.dotTrace.Configuration2Xml.Assembler {
  /// <summary>
  /// A place to declare scope for Configuration2Xml
  /// </summary>
  public class DotTraceProfileItemScope : global::JetBrains.dotTrace.Home.GUI.WPF.Assembler.Scoping.DotTraceProfileItemScope {
    /// <summary>
    /// Each override replaces the binding inherited from the base scope; the singletons it creates
    /// live only as long as the given lifetime.
    /// </summary>
    public DotTraceProfileItemScope(Lifetime lifetime, [NotNull] Builder parentBuilder) : base(lifetime, parentBuilder) {
      //Modify ISupportedHomeFeatures for dotTrace
      Builder.TreatOverride<ISupportedHomeFeatures>().AsInstance(new SupportedHomeFeatures(false, false, true, false));

      // Re-binds the launcher used by the start-profiling screen, so the start action saves the
      // chosen setup through SaveProfileConfigurationService instead of starting a session.
      Builder.TreatOverride<IProfilingLauncher>().AsCreated<SaveProfileConfigurationService>().AsSingleton(lifetime);
      Builder.TreatOverride<IHostProvider>().AsCreated<HostProvider>().AsSingleton(lifetime);
      // Keeps the selected target in memory, so nothing chosen here outlives the scope.
      Builder.TreatOverride<ITargetSelectorModel>().AsCreated<InMemoryTargetSelectorModel>().AsSingleton(lifetime);
      Builder.TreatOverride<IStartProfilingVm>().AsCreated<StartProfilingVm>().AsSingleton(lifetime);
    }
  }
}

namespace JetBrains.dotTrace.Configuration2Xml.Templates
{
  /// <summary>
  /// Interaction logic for AllTemplates.xaml
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public partial class AllTemplates : ResourceDictionary, IPlatformResourceProvider, IResourceProvider
  {
    public AllTemplates(ILogger logger)
    {
      // Fills this dictionary from its XAML and seals it, so later callers cannot change the
      // shared resources.
      ResourceProviderUtil.CreateAndSealResources(this, logger);
    }

    public ResourceDictionary Resources
    {
      // The dictionary supplies its own resources, so callers receive this same instance.
      get { return this; }
    }
  }

  /// <summary>
  /// Interaction logic for DotTraceProfilingView.xaml
  /// </summary>
  public partial class DotTraceProfilingView : UserControl
  {
    public DotTraceProfilingView()
    {
      InitializeComponent();
    }
  }
}

namespace JetBrains.dotTrace.Configuration2Xml.Templates {
  /// <summary>
  /// Loads these templates only where the shared common zone is present.
  /// </summary>
  [ZoneMarker, JetBrains.Annotations.UsedImplicitly]
  public class ZoneMarker : IRequire<IDotCommonSharedZone> {
  }
}
