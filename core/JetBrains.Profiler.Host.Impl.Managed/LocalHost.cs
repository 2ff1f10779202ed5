/*
 * Represents the local machine as a host. It stores the given host parameters and serves as its
 * own system host. Every feature query, target listing and the Profile call throw the
 * NotSupportedException built by NotHere. UpdateDisplayFields returns its argument unchanged, and
 * CleanUp does nothing. Callers may read HostParameters, Local, AcceptLocalFileSystem,
 * HasCommunicationError and the empty core registration list, but must not ask this host for
 * features, targets or a profiling session.
 */
using System;
using System.Collections.Generic;
using JetBrains.Application.Progress;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Configuration;
using JetBrains.Profiler.Configuration.Argument;
using JetBrains.Profiler.Configuration.Info;
using JetBrains.Profiler.Configuration.Options;
using JetBrains.Profiler.Factories;
using JetBrains.Profiler.Features;

namespace JetBrains.Profiler.Host.Impl.Managed
{
  /// <summary>
  /// This machine as a host. It names its parameters; listing targets and profiling on it are the
  /// profiler engine's, which the configuration tool never asks for.
  /// </summary>
  internal sealed class LocalHost : IHost, ISystemHost
  {
    public LocalHost(IHostParameters hostParameters) { HostParameters = hostParameters; }

    public ISystemHost Local => this;
    public IHostParameters HostParameters { get; }
    public bool AcceptLocalFileSystem => true;
    /// <summary>
    /// It is created once for each host, and nothing in this class sets it.
    /// </summary>
    public IProperty<bool> HasCommunicationError { get; } = new Property<bool>("HasCommunicationError");
    /// <summary>
    /// Each read returns a new empty array.
    /// </summary>
    public CoreRegistration[] SupportedAdditionalCoreRegistrations => new CoreRegistration[0];

    public IArgumentFeatures GetArgumentFeatures() => throw NotHere();

    public TFeatures GetInfoFeatures<TInfo, TFeatures, TFactoryFeatures>(IArgumentFactory argumentFactory)
      where TInfo : class, IInfo
      where TFeatures : class, IInfoFeatures<TInfo, TFactoryFeatures>
      where TFactoryFeatures : class, IInfoFactoryFeatures => throw NotHere();

    public IEnumerable<ProcessInfo> GetProcessesToAttach(bool includeNative, bool includeMonoVm) => throw NotHere();
    public IEnumerable<IISExpressInfo> GetIISExpresses() => throw NotHere();
    public IEnumerable<IISSiteInfo> GetIISExpressSites(string configurationFile) => throw NotHere();
    public IEnumerable<WcfHostInfo> GetWcfHosts() => throw NotHere();
    public IEnumerable<PackageInfo> GetMetroPackages(bool forceUpdate = false) => throw NotHere();
    public IEnumerable<MonoInfo> GetMonoRuntimes() => throw NotHere();
    /// <summary>
    /// Unlike the listing members, this one does not throw: it hands back the same argument
    /// instance.
    /// </summary>
    public IArgument UpdateDisplayFields(IArgument argument) => argument;

    public IHostProfileSubscription Profile(Lifetime lifetime, IArgument argument, IInfo info, ICoreOptions coreOptions,
      IHostOptions hostOptions) => throw NotHere();

    public void CleanUp(IProgressIndicator progress, HostCleanUpFlags hostCleanUpFlags)
    {
    }

    /// <summary>
    /// Each call builds a new exception; the members throw it themselves, so the failure surfaces
    /// at the member that was called.
    /// </summary>
    private static NotSupportedException NotHere() => new NotSupportedException("The profiler engine does not do this on this machine.");
  }
}
