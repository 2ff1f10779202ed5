using JetBrains.Profiler.Configuration.Info;

namespace JetBrains.Profiler.Features
{
  /// <summary>
  /// What a host can do with one kind of profiling.
  /// </summary>
  public interface IInfoFeatures<TInfo, TFactoryFeatures> where TInfo : class, IInfo where TFactoryFeatures : class, IInfoFactoryFeatures
  {
  }

  public interface IInfoFactoryFeatures
  {
  }
}
