/*
 * Reconfigures the dotTrace profile-item scope for Configuration2Xml by overriding services in its
 * Builder after the base scope is built. One fixed feature-set instance and four singletons tied
 * to the scope's lifetime replace the inherited bindings for home features, launching, host,
 * target selection and the start-profiling view model.
 */
using BeatyBit.Armature.Core;
using JetBrains.Annotations;
using JetBrains.Common.ArmatureExtension;
using JetBrains.dotTrace.Configuration2Xml.Product.Components;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Home.Presentation.Interface.Services;
using JetBrains.Profiler.Home.Presentation.Models;
using JetBrains.Profiler.Home.Presentation.ViewModels.Interfaces;
using JetBrains.Profiler.Launcher;

namespace JetBrains.dotTrace.Configuration2Xml.Assembler {
  /// <summary>
  /// A place to declare scope for Configuration2Xml
  /// </summary>
  public class DotTraceProfileItemScope : global::JetBrains.dotTrace.Home.GUI.WPF.Assembler.Scoping.DotTraceProfileItemScope {
    /// <summary>
    /// The base constructor runs before this body, so these overrides are applied after whatever
    /// the base scope registers.
    /// </summary>
    public DotTraceProfileItemScope(Lifetime lifetime, [NotNull] Builder parentBuilder) : base(lifetime, parentBuilder) {
      //Modify ISupportedHomeFeatures for dotTrace
      Builder.TreatOverride<ISupportedHomeFeatures>().AsInstance(new SupportedHomeFeatures(false, false, true, false));

      // Requests for the profiling launcher contract resolve to SaveProfileConfigurationService,
      // one shared instance tied to the scope lifetime.
      Builder.TreatOverride<IProfilingLauncher>().AsCreated<SaveProfileConfigurationService>().AsSingleton(lifetime);
      Builder.TreatOverride<IHostProvider>().AsCreated<HostProvider>().AsSingleton(lifetime);
      Builder.TreatOverride<ITargetSelectorModel>().AsCreated<InMemoryTargetSelectorModel>().AsSingleton(lifetime);
      Builder.TreatOverride<IStartProfilingVm>().AsCreated<StartProfilingVm>().AsSingleton(lifetime);
    }
  }
}
