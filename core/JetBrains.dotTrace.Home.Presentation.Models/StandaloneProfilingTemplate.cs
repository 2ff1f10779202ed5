/*
 * Keeps a started program's launch settings as editable data properties, checks them against a
 * host, and turns them into a profile configuration. CreateConfiguration parses ProfilingType with
 * Enum.Parse, which throws on any value other than Timeline that Validate would report, so callers
 * should run Validate first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Profiler.Configuration;
using JetBrains.Profiler.Configuration.Info;
using JetBrains.Profiler.Configuration.Options;
using JetBrains.Profiler.Home.Presentation.Models;
using JetBrains.Profiler.Host;
using JetBrains.Profiler.Windows.Argument;
using JetBrains.Profiler.Windows.Info;
using JetBrains.Profiler.Windows.Options;

namespace JetBrains.dotTrace.Home.Presentation.Models
{
  /// <summary>
  /// A program started by the profiler: its executable, arguments, working directory and profiling
  /// type (Sampling, Tracing, LineByLine or Timeline).
  /// </summary>
  public class StandaloneProfilingTemplate : IProfilingTemplate
  {
    public StandaloneProfilingTemplate()
    {
      // TargetName follows Executable; for example C:\apps\tool.exe gives tool, and the empty
      // default gives an empty name.
      TargetName = Executable.Transform(Path.GetFileNameWithoutExtension);
    }

    public IDataController<string> Executable { get; } = new DataProperty<string>("");
    public IDataController<string> Arguments { get; } = new DataProperty<string>("");
    public IDataController<string> WorkingDirectory { get; } = new DataProperty<string>("");
    public IDataController<string> ProfilingType { get; } = new DataProperty<string>(nameof(MeasureType.Sampling));

    public IDataProvider<string> TargetName { get; }

    public IReadOnlyList<string> Validate(IHost host)
    {
      var errors = new List<string>();
      if (!((IHostFile) host).ExistsFile(Executable.Value))
        errors.Add("The executable is not a file on the host.");
      // An empty working directory is accepted without asking the host.
      if (!string.IsNullOrEmpty(WorkingDirectory.Value) && !((IHostDirectory) host).ExistsDirectory(WorkingDirectory.Value))
        errors.Add("The working directory is not a directory on the host.");
      // Timeline is accepted by name before parsing; Enum.TryParse also accepts a numeric string,
      // so "1" passes this check.
      if (ProfilingType.Value != "Timeline" && !Enum.TryParse(ProfilingType.Value, out MeasureType _))
        errors.Add("The profiling type is none of Sampling, Tracing, LineByLine and Timeline.");
      // Collects every failed check instead of stopping at the first, so an empty list means all
      // passed.
      return errors;
    }

    /// <summary>
    /// Timeline gets a TimelineInfo; any other type becomes a PerformanceInfo with the parsed
    /// MeasureType, and a name that is not a member makes Enum.Parse throw.
    /// </summary>
    public ProfileConfiguration CreateConfiguration() => new ProfileConfiguration
    {
      Argument = new StandaloneArgument
        {FileName = Executable.Value, Arguments = Arguments.Value, WorkingDirectory = WorkingDirectory.Value},
      Info = ProfilingType.Value == "Timeline"
        ? new TimelineInfo()
        : (IInfo) new PerformanceInfo {MeasureType = (MeasureType) Enum.Parse(typeof(MeasureType), ProfilingType.Value)},
      HostOptions = new HostOptions(),
      CoreOptions = new CoreOptions()
    };
  }
}
