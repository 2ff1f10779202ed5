/*
 * Describes the ConsoleProfiler command line as attributed readonly fields that the parser fills;
 * RunApplication reads them to build the profile configuration, and ProfileType selects the
 * measurement kind.
 */
#region Using Directives

using JetBrains.Util;
using JetBrains.Util.CommandLineMapper.Attributes;

#endregion

namespace JetBrains.DotTraceLauncher.ShellComponents
{
  [SupportsHelpCommand]
  [AppName("ConsoleProfiler")]
  public class ProfileOptions
  {
    public enum ProfileType
    {
      Sampling,
      Tracing,
      LineByLine,
      Timeline
    }

    /// <summary>
    /// Position 0, required and checked to exist; the int.MaxValue order places it after the keyed
    /// options ordered at 3000.
    /// </summary>
    [OptionOrder(int.MaxValue)]
    [FileOption(0, "<executable>",
      HelpText = "Path to the executable of the profiled application", MustExist = true, IsRequired = true)]
    public readonly FileSystemPath Application;

    /// <summary>
    /// Everything from position 1 on is kept as one string and passed unchanged as the profiled
    /// application's arguments.
    /// </summary>
    [OptionOrder(int.MaxValue)]
    [NonKeyedTail(1,
      HelpText =
        "Application arguments. If argument (or <executable>) starts with dash (-), use double dash (--) to escape it. See examples below")]
    public readonly string Arguments;

    [OptionOrder(3000)]
    [DirectoryOption("work-dir", HelpText = "Path to the working directory of the profiled application",
      MustExist = true)]
    public readonly FileSystemPath WorkingDirectory;

    [OptionOrder(3000)]
    [EnumOption("profiling-type",
      typeof(ProfileType), HelpText = "Profiling type. If it is not specified, the 'Sampling' type is used.",
      DefaultValue = ProfileType.Sampling)]
    public readonly ProfileType ProfileTypeOption;

    [AdvancedOptions("internal")]
    public class InternalOptions
    {
      [OptionOrder(3000)]
      [BoolOption("enable_core_logs", HelpText = "Turn on core logs")]
      public readonly bool EnableCoreLogs;
    }

    /// <summary>
    /// RunApplication reads Internal.EnableCoreLogs to decide whether every core log mask is turned
    /// on.
    /// </summary>
    [SubOptions] public readonly InternalOptions Internal;
  }
}
