using JetBrains.Common.Util.DataPipes;
using JetBrains.Profiler.Host;

namespace JetBrains.Profiler.Home.Presentation.Interface.Services
{
  /// <summary>
  /// The host that the home screens profile on.
  /// </summary>
  public interface IHostProvider
  {
    IDataProvider<IHost> Provider { get; }
  }
}
