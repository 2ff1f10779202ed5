using System.Collections.Generic;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Profiler.Configuration;
using JetBrains.Profiler.Host;

namespace JetBrains.Profiler.Home.Presentation.Models
{
  /// <summary>
  /// A profiling target the user set up: what is run and how it is profiled.
  /// </summary>
  public interface IProfilingTemplate
  {
    IDataProvider<string> TargetName { get; }

    /// <summary>
    /// The messages of what is wrong with the setup on that host; none when it can be profiled.
    /// </summary>
    IReadOnlyList<string> Validate(IHost host);

    ProfileConfiguration CreateConfiguration();
  }
}
