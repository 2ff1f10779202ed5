/*
 * Builds a run's configuration from the target picked in the target selector. The template
 * supplies what is run and how, and the host provider's current host then sets the host
 * parameters.
 */
using System;
using JetBrains.Annotations;
using JetBrains.Profiler.Configuration;
using JetBrains.Profiler.Home.Presentation.Interface.Services;
using JetBrains.Profiler.Home.Presentation.Models;

namespace JetBrains.Profiler.Home.Presentation.Services
{
  /// <summary>
  /// The configuration of the selected template, on the provider's host.
  /// </summary>
  public class ProfileConfigurationProvider : IProfileConfigurationProvider
  {
    private readonly ProfileTargetSelector mySelector;
    private readonly IHostProvider myHostProvider;

    public ProfileConfigurationProvider([NotNull] ProfileTargetSelector selector, [NotNull] IHostProvider hostProvider)
    {
      mySelector = selector;
      myHostProvider = hostProvider;
    }

    public ProfileConfiguration GetConfiguration()
    {
      // The "as" yields null both when nothing is selected and when the target is no profiling
      // template, so either case throws.
      var template = mySelector.SelectedProfileTarget.Value as IProfilingTemplate
                     ?? throw new InvalidOperationException("No profiling template is selected.");
      var configuration = template.CreateConfiguration();
      // Replaces whatever host parameters the template set with those of the host current at the
      // time of the call.
      configuration.HostParameters = myHostProvider.Provider.Value.HostParameters;
      return configuration;
    }
  }
}
