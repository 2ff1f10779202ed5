/*
 * Builds a child dependency scope for one profiling target, registering a target selector, a
 * validation controller and a configuration provider as singletons bound to the scope's lifetime.
 */
using BeatyBit.Armature.Core;
using JetBrains.Annotations;
using JetBrains.Common.ArmatureExtension;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Home.Presentation.Assembler.Scoping;
using JetBrains.Profiler.Home.Presentation.Services;
using JetBrains.Profiler.Home.Presentation.Validation;

namespace JetBrains.dotTrace.Home.GUI.WPF.Assembler.Scoping
{
  /// <summary>
  /// The profiler's scope of one profiling target: one selected target, and its validation and
  /// configuration.
  /// </summary>
  public class DotTraceProfileItemScope : ScopeBase, IProfileItemScope
  {
    public DotTraceProfileItemScope(Lifetime lifetime, [NotNull] Builder parentBuilder) : base(lifetime, parentBuilder)
    {
      // AsIs registers the selector under its own type; the next two are registered under
      // interfaces and created as their concrete classes.
      Builder.Treat<ProfileTargetSelector>().AsIs().AsSingleton(lifetime);
      Builder.Treat<IProfilingValidationController>().AsCreated<ProfilingValidationController>().AsSingleton(lifetime);
      Builder.Treat<IProfileConfigurationProvider>().AsCreated<ProfileConfigurationProvider>().AsSingleton(lifetime);
    }
  }
}
