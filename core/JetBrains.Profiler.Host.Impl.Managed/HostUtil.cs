using JetBrains.Annotations;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Configuration;

namespace JetBrains.Profiler.Host.Impl.Managed
{
  public static class HostUtil
  {
    /// <summary>
    /// The host for these parameters; only the local machine is a host here.
    /// </summary>
    public static IHost CreateHost([NotNull] IHostParameters hostParameters, Lifetime lifetime, [NotNull] IHostManager hostManager) =>
      new LocalHost(hostParameters);
  }
}
