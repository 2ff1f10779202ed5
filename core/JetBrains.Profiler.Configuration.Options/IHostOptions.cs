namespace JetBrains.Profiler.Configuration.Options
{
  public interface IHostOptions
  {
  }

  public interface ICoreOptions
  {
  }

  /// <summary>
  /// A profiler core that a host can load besides the usual ones.
  /// </summary>
  public sealed class CoreRegistration
  {
  }
}
