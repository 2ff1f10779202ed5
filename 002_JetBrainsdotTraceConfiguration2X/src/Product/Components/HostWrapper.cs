/*
 * Wraps another host and exposes it under the eight host interfaces the class lists. Every member
 * forwards to the wrapped host except ExistsFile and ExistsDirectory, which answer by parsing the
 * path string locally. The wrapped object is held only as IHost and is cast to the narrower
 * interface each forwarding member needs. A call on an interface the wrapped host does not
 * implement therefore throws InvalidCastException. The wrapped reference is the only state.
 */
using System;
using System.Collections.Generic;
using JetBrains.Application.Progress;
using JetBrains.DataFlow;
using JetBrains.HabitatDetector;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Configuration;
using JetBrains.Profiler.Configuration.Argument;
using JetBrains.Profiler.Configuration.HostParameters;
using JetBrains.Profiler.Configuration.Info;
using JetBrains.Profiler.Configuration.Options;
using JetBrains.Profiler.Factories;
using JetBrains.Profiler.Features;
using JetBrains.Profiler.Host;
using JetBrains.Profiler.Profile;
using JetBrains.Util;

namespace JetBrains.dotTrace.Configuration2Xml.Product.Components
{
  internal class HostWrapper : IHost, ISystemHost, IHostEnvironment, IHostFile, IHostDirectory, IHostService,
    IHostBrowser, IHostExecutable
  {
    /// <summary>
    /// Set once in the constructor and read by every forwarding member.
    /// </summary>
    private readonly IHost myHost;

    public HostWrapper(IHost host)
    {
      myHost = host;
    }

    /// <summary>
    /// The result comes only from FileSystemPath.TryParse and IsValidOnCurrentOS on this machine;
    /// no call reaches the wrapped host.
    /// </summary>
    public bool ExistsFile(string remoteFile)
    {
      return FileSystemPath.TryParse(remoteFile).IsValidOnCurrentOS;
    }

    /// <summary>
    /// Same rule as ExistsFile, applied to directories; the wrapped host is not consulted.
    /// </summary>
    public bool ExistsDirectory(string remotePath)
    {
      return FileSystemPath.TryParse(remotePath).IsValidOnCurrentOS;
    }

    /// <summary>
    /// Returns the wrapped host's Local, not this wrapper, so calls made through Local bypass the
    /// wrapper and its two overridden checks.
    /// </summary>
    public ISystemHost Local
    {
      get { return myHost.Local; }
    }

    public OperatingSystem OSVersion
    {
      // Each member down to Expand casts to IHostEnvironment on every call; the cast is not
      // cached, so the check repeats per call.
      get { return ((IHostEnvironment) myHost).OSVersion; }
    }

    public JetPlatform RuntimePlatform
    {
      get { return ((IHostEnvironment) myHost).RuntimePlatform; }
    }

    public bool IsElevatedProcess
    {
      get { return ((IHostEnvironment) myHost).IsElevatedProcess; }
    }

    public bool IsNetCoreInstalled
    {
      get { return ((IHostEnvironment) myHost).IsNetCoreInstalled; }
    }

    public IReadOnlyCollection<JetArchitecture> Architectures
    {
      get { return ((IHostEnvironment) myHost).Architectures; }
    }

    public IReadOnlyCollection<Version> GetInstalledRuntimeVersions(JetArchitecture architecture)
    {
      return ((IHostEnvironment) myHost).GetInstalledRuntimeVersions(architecture);
    }

    public IReadOnlyCollection<Version> GetInstalledFrameworkVersions(JetArchitecture architecture,
      Version runtimeVersion)
    {
      return ((IHostEnvironment) myHost).GetInstalledFrameworkVersions(architecture, runtimeVersion);
    }

    public string GetRuntimeDirectory(JetArchitecture architecture, Version runtimeVersion)
    {
      return ((IHostEnvironment) myHost).GetRuntimeDirectory(architecture, runtimeVersion);
    }

    /// <summary>
    /// The nullable architecture goes through as is, null included; how null is treated is up to
    /// the wrapped host.
    /// </summary>
    public string GetFolderPath(JetArchitecture? architecture, Environment.SpecialFolder specialFolder)
    {
      return ((IHostEnvironment) myHost).GetFolderPath(architecture, specialFolder);
    }

    public string Expand(JetArchitecture? architecture, string str)
    {
      return ((IHostEnvironment) myHost).Expand(architecture, str);
    }

    /// <summary>
    /// The lifetime is forwarded unchanged, so anything the wrapped host attaches to it follows the
    /// caller's lifetime; the wrapper keeps no record of the paths it returns.
    /// </summary>
    public string CreateGlobalTempFile(Lifetime lifetime, string prefix)
    {
      return ((IHostFile) myHost).CreateGlobalTempFile(lifetime, prefix);
    }

    public string CreateUserTempFile(Lifetime lifetime, string prefix)
    {
      return ((IHostFile) myHost).CreateUserTempFile(lifetime, prefix);
    }

    /// <summary>
    /// The file members down to MoveFile cast to IHostFile and pass paths and progress indicators
    /// through; none of them calls ExistsFile first.
    /// </summary>
    public long GetFileLength(string remoteFile)
    {
      return ((IHostFile) myHost).GetFileLength(remoteFile);
    }

    public void PutFile(IProgressIndicator progress, string localFile, string remoteFile)
    {
      ((IHostFile) myHost).PutFile(progress, localFile, remoteFile);
    }

    public void GetFile(IProgressIndicator progress, string localFile, string remoteFile)
    {
      ((IHostFile) myHost).GetFile(progress, localFile, remoteFile);
    }

    public void DeleteFile(string remoteFile)
    {
      ((IHostFile) myHost).DeleteFile(remoteFile);
    }

    /// <summary>
    /// The copy and move modes are passed through untouched, so their meaning is defined by the
    /// wrapped host.
    /// </summary>
    public void CopyFile(IProgressIndicator progress, string remoteSourceFile, string remoteDestinationFile,
      CopyFileMode mode)
    {
      ((IHostFile) myHost).CopyFile(progress, remoteSourceFile, remoteDestinationFile, mode);
    }

    public void MoveFile(IProgressIndicator progress, string remoteSourceFile, string remoteDestinationFile,
      MoveFileMode mode)
    {
      ((IHostFile) myHost).MoveFile(progress, remoteSourceFile, remoteDestinationFile, mode);
    }

    /// <summary>
    /// The directory members down to GetChildFiles cast to IHostDirectory and, like the file
    /// members, do not call ExistsDirectory.
    /// </summary>
    public string CreateGlobalTempDirectory(Lifetime lifetime, string prefix)
    {
      return ((IHostDirectory) myHost).CreateGlobalTempDirectory(lifetime, prefix);
    }

    public string CreateUserTempDirectory(Lifetime lifetime, string prefix)
    {
      return ((IHostDirectory) myHost).CreateUserTempDirectory(lifetime, prefix);
    }

    public void CreateDirectory(string remotePath)
    {
      ((IHostDirectory) myHost).CreateDirectory(remotePath);
    }

    public void DeleteDirectory(string remotePath)
    {
      ((IHostDirectory) myHost).DeleteDirectory(remotePath);
    }

    public string[] GetChildDirectories(string remotePath, string searchPattern)
    {
      return ((IHostDirectory) myHost).GetChildDirectories(remotePath, searchPattern);
    }

    public string[] GetChildFiles(string remotePath, string searchPattern)
    {
      return ((IHostDirectory) myHost).GetChildFiles(remotePath, searchPattern);
    }

    /// <summary>
    /// Listing services needs IHostService, and the two browser queries below need IHostBrowser;
    /// each is a separate cast that can fail on its own.
    /// </summary>
    public IEnumerable<WindowsServiceInfo> GetServices()
    {
      return ((IHostService) myHost).GetServices();
    }

    public string GetDefaultInternetBrowser()
    {
      return ((IHostBrowser) myHost).GetDefaultInternetBrowser();
    }

    public IEnumerable<InternetBrowserInfo> GetInternetBrowsers()
    {
      return ((IHostBrowser) myHost).GetInternetBrowsers();
    }

    /// <summary>
    /// Cast to ISystemHost; the property object itself is returned, so subscribers watch the
    /// wrapped host's communication state directly.
    /// </summary>
    public IProperty<bool> HasCommunicationError
    {
      get { return ((ISystemHost) myHost).HasCommunicationError; }
    }

    /// <summary>
    /// From here to CleanUp the members belong to IHost itself, so they call the field with no cast
    /// and cannot fail for a missing interface.
    /// </summary>
    public IHostParameters HostParameters
    {
      get { return myHost.HostParameters; }
    }

    public bool AcceptLocalFileSystem
    {
      get { return myHost.AcceptLocalFileSystem; }
    }

    public CoreRegistration[] SupportedAdditionalCoreRegistrations
    {
      get { return myHost.SupportedAdditionalCoreRegistrations; }
    }

    public IArgumentFeatures GetArgumentFeatures()
    {
      return myHost.GetArgumentFeatures();
    }

    /// <summary>
    /// The type parameters and their constraints are repeated so the call binds to the same generic
    /// method on the wrapped host.
    /// </summary>
    public TFeatures GetInfoFeatures<TInfo, TFeatures, TFactoryFeatures>(IArgumentFactory argumentFactory)
      where TInfo : class, IInfo
      where TFeatures : class, IInfoFeatures<TInfo, TFactoryFeatures>
      where TFactoryFeatures : class, IInfoFactoryFeatures
    {
      return myHost.GetInfoFeatures<TInfo, TFeatures, TFactoryFeatures>(argumentFactory);
    }

    public IEnumerable<ProcessInfo> GetProcessesToAttach(bool includeNative, bool includeMonoVm)
    {
      return myHost.GetProcessesToAttach(includeNative, includeMonoVm);
    }

    public IEnumerable<IISExpressInfo> GetIISExpresses()
    {
      return myHost.GetIISExpresses();
    }

    public IEnumerable<IISSiteInfo> GetIISExpressSites(string configurationFile)
    {
      return myHost.GetIISExpressSites(configurationFile);
    }

    public IEnumerable<WcfHostInfo> GetWcfHosts()
    {
      return myHost.GetWcfHosts();
    }

    /// <summary>
    /// The default of false applies only when the call goes through this class's own type; a call
    /// through the interface uses the interface's default.
    /// </summary>
    public IEnumerable<PackageInfo> GetMetroPackages(bool forceUpdate = false)
    {
      return myHost.GetMetroPackages(forceUpdate);
    }

    public IEnumerable<MonoInfo> GetMonoRuntimes()
    {
      return myHost.GetMonoRuntimes();
    }

    public IArgument UpdateDisplayFields(IArgument argument)
    {
      return myHost.UpdateDisplayFields(argument);
    }

    /// <summary>
    /// The returned subscription is the wrapped host's own object, handed back without wrapping.
    /// </summary>
    public IHostProfileSubscription Profile(Lifetime lifetime, IArgument argument, IInfo info, ICoreOptions coreOptions,
      IHostOptions hostOptions)
    {
      return myHost.Profile(lifetime, argument, info, coreOptions, hostOptions);
    }

    public void CleanUp(IProgressIndicator progress, HostCleanUpFlags hostCleanUpFlags)
    {
      myHost.CleanUp(progress, hostCleanUpFlags);
    }

    /// <summary>
    /// resultingPath holds whatever value the wrapped host's call assigned, whichever result it
    /// returns.
    /// </summary>
    public bool IsValidExecutable(string path, out FileSystemPath resultingPath)
    {
      return ((IHostExecutable) myHost).IsValidExecutable(path, out resultingPath);
    }

    public FileSystemPath GetPathToExecutable(string path)
    {
      return ((IHostExecutable) myHost).GetPathToExecutable(path);
    }
  }
}
