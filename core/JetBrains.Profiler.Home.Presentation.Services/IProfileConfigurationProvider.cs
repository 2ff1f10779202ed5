/*
 * Declares the source of the configuration a profiling run uses.
 */
using JetBrains.Profiler.Configuration;

namespace JetBrains.Profiler.Home.Presentation.Services
{
  public interface IProfileConfigurationProvider
  {
    ProfileConfiguration GetConfiguration();
  }
}
