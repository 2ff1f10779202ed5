/*
 * View model behind the start-profiling command. The command validates through the injected
 * controller and, only if that passes, fetches the current configuration and passes it to the
 * injected IProfilingLauncher. Both elevation flags are constant false, and validation state is
 * shown through a ValidationVm built on the same controller. BeforeStartProfiling and
 * StartProfiling are virtual, so a subclass can replace the check or the launch.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using JetBrains.Annotations;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Common.Util.ViewModel.Commands;
using JetBrains.Profiler.Configuration;
using JetBrains.Profiler.Home.Presentation.Services;
using JetBrains.Profiler.Home.Presentation.Validation;
using JetBrains.Profiler.Home.Presentation.ViewModels;
using JetBrains.Profiler.Home.Presentation.ViewModels.Interfaces;
using JetBrains.Profiler.Launcher;

namespace JetBrains.dotTrace.Configuration2Xml.Product.Components
{
  public class StartProfilingVm : IViewModel, IStartProfilingVm
  {
    protected readonly IProfilingValidationController ValidationController;
    protected readonly Profiler.Home.Presentation.Models.ITargetSelectorModel TargetSelectorModel;
    private readonly IProfilingLauncher myProfilingLauncher;

    public StartProfilingVm(
      [NotNull] IProfileConfigurationProvider configurationProvider,
      [NotNull] IProfilingValidationController validationController,
      [NotNull] Profiler.Home.Presentation.Models.ITargetSelectorModel targetSelectorModel,
      [NotNull] IProfilingLauncher profilingLauncher)
    {
      // Any null dependency throws ArgumentNullException; profilingLauncher is checked where it is
      // assigned below.
      if (configurationProvider == null)
      {
        throw new ArgumentNullException(nameof(configurationProvider));
      }
      if (validationController == null)
      {
        throw new ArgumentNullException(nameof(validationController));
      }
      if (targetSelectorModel == null)
      {
        throw new ArgumentNullException(nameof(targetSelectorModel));
      }

      ValidationController = validationController;
      TargetSelectorModel = targetSelectorModel;
      myProfilingLauncher = profilingLauncher ?? throw new ArgumentNullException(nameof(profilingLauncher));

      Validation = new ValidationVm(validationController);
      // Both notifiers publish a constant false and are never updated in this class.
      NeedElevation = DataProviders.False.Publish();
      NeedElevationOnStandalone = DataProviders.False.Publish();
      // The configuration provider is captured by this lambda, not stored in a field.
      // GetConfiguration runs only after validation succeeds, so each launch gets the
      // configuration as it is at that moment.
      StartProfilingCommand = new DelegateCommand(
        async () =>
        {
          // false is passed for performElevation, and the base implementation does not read that
          // argument.
          if (await BeforeStartProfiling(false))
          {
            StartProfiling(configurationProvider.GetConfiguration());
          }
        });
    }

    public ICommand StartProfilingCommand { get; }

    public IDataNotifier<bool> NeedElevation { get; }

    public IDataNotifier<bool> NeedElevationOnStandalone { get; }

    public IValidationVm Validation { get; }

    protected virtual async Task<bool> BeforeStartProfiling(bool performElevation)
    {
      // The task completes with ValidateAndSignal's result without awaiting anything, so
      // validation runs synchronously on the caller's thread.
      return ValidationController.ValidateAndSignal();
    }

    protected virtual void StartProfiling(ProfileConfiguration configuration)
    {
      myProfilingLauncher.Profile(configuration);
    }
  }
}
