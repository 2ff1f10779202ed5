/*
 * Gives the profiler home one local host for every host request. The constructor creates that host
 * once and reuses it as both the default and the elevated host. It also wraps the host in a
 * HostWrapper for Provider.
 */
using System;
using JetBrains.Annotations;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Profiler;
using JetBrains.Profiler.Host;
using JetBrains.Profiler.Home.Presentation.Interface.Services;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Configuration.HostParameters;
using JetBrains.Profiler.Host.Impl.Managed;
using JetBrains.Profiler.Windows.HostParameters;

namespace JetBrains.dotTrace.Configuration2Xml.Product.Components
{
  public class HostProvider : IHostProvider
  {
    /// <summary>
    /// Because it is static, every HostProvider instance builds its host from this one parameters
    /// object.
    /// </summary>
    public static readonly LocalHostParameters LocalHostParameters = new LocalHostParameters();

    public HostProvider(Lifetime lifetime, [NotNull] IHostManager hostManager)
    {
      if (hostManager == null)
      {
        throw new ArgumentNullException(nameof(hostManager));
      }

      // The host is created on the constructor's lifetime, so it is tied to the lifetime this
      // provider was built with.
      var localHost = HostUtil.CreateHost(LocalHostParameters, lifetime, hostManager);

      DefaultLocalHost = localHost;
      // Both properties refer to the same host instance.
      DefaultElevatedLocalHost = localHost;
      Provider = DataProviders.Create(new HostWrapper(localHost));
    }    

    public IDataProvider<IHost> Provider { get; }

    public IHost DefaultLocalHost { get; }

    public IHost DefaultElevatedLocalHost { get; }

    public void SetElevatedLocalHost()
    {
    }
  }
}
