using JetBrains.Profiler.Configuration.Info;
using JetBrains.Profiler.Configuration.Options;
using JetBrains.Profiler.Windows.Options;

namespace JetBrains.Profiler.Configuration
{
  /// <summary>
  /// What to profile, how, and where.
  /// </summary>
  public partial class ProfileConfiguration
  {
    public IArgument Argument { get; set; }
    public IInfo Info { get; set; }
    public IHostParameters HostParameters { get; set; }
    public HostOptions HostOptions { get; set; }
    public CoreOptions CoreOptions { get; set; }
  }

  /// <summary>
  /// The program to profile.
  /// </summary>
  public interface IArgument
  {
  }

  /// <summary>
  /// The machine the program runs on.
  /// </summary>
  public interface IHostParameters
  {
  }
}
