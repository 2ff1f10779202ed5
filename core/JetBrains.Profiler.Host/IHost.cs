/*
 * Declares the contracts of a profiling host. IHost covers what a machine can list and profile,
 * and ISystemHost its communication state. Separate interfaces cover the machine's environment,
 * files, directories, Windows services, browsers and executables. File and directory members take
 * paths on the host, named remote, while PutFile and GetFile move data between a local path and a
 * remote one. The enums give the modes for copy, move and clean-up, and the info classes are the
 * element types of the listings.
 */
using System;
using System.Collections.Generic;
using JetBrains.Application.Progress;
using JetBrains.DataFlow;
using JetBrains.HabitatDetector;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Configuration;
using JetBrains.Profiler.Configuration.Argument;
using JetBrains.Profiler.Configuration.Info;
using JetBrains.Profiler.Configuration.Options;
using JetBrains.Profiler.Factories;
using JetBrains.Profiler.Features;
using JetBrains.Util;

namespace JetBrains.Profiler.Host
{
  /// <summary>
  /// A machine that programs are profiled on, and what it can profile.
  /// </summary>
  public interface IHost
  {
    /// <summary>
    /// The system-level side of the host; LocalHost returns itself here.
    /// </summary>
    ISystemHost Local { get; }
    IHostParameters HostParameters { get; }
    /// <summary>
    /// Tells whether the host can use paths of the local file system; LocalHost answers true.
    /// </summary>
    bool AcceptLocalFileSystem { get; }
    CoreRegistration[] SupportedAdditionalCoreRegistrations { get; }
    IArgumentFeatures GetArgumentFeatures();

    /// <summary>
    /// The constraints tie the features to one info type and its factory features, and all three
    /// type arguments must be classes.
    /// </summary>
    TFeatures GetInfoFeatures<TInfo, TFeatures, TFactoryFeatures>(IArgumentFactory argumentFactory)
      where TInfo : class, IInfo
      where TFeatures : class, IInfoFeatures<TInfo, TFactoryFeatures>
      where TFactoryFeatures : class, IInfoFactoryFeatures;

    /// <summary>
    /// These listings return sequences of the info classes declared at the end of this file;
    /// LocalHost throws NotSupportedException for each of them.
    /// </summary>
    IEnumerable<ProcessInfo> GetProcessesToAttach(bool includeNative, bool includeMonoVm);
    IEnumerable<IISExpressInfo> GetIISExpresses();
    IEnumerable<IISSiteInfo> GetIISExpressSites(string configurationFile);
    IEnumerable<WcfHostInfo> GetWcfHosts();
    IEnumerable<PackageInfo> GetMetroPackages(bool forceUpdate = false);
    IEnumerable<MonoInfo> GetMonoRuntimes();
    /// <summary>
    /// Returns the argument to use after its display fields are updated; LocalHost returns the same
    /// instance.
    /// </summary>
    IArgument UpdateDisplayFields(IArgument argument);
    /// <summary>
    /// Returns the subscription of the started session; LocalHost throws NotSupportedException
    /// instead.
    /// </summary>
    IHostProfileSubscription Profile(Lifetime lifetime, IArgument argument, IInfo info, ICoreOptions coreOptions, IHostOptions hostOptions);
    void CleanUp(IProgressIndicator progress, HostCleanUpFlags hostCleanUpFlags);
  }

  /// <summary>
  /// HasCommunicationError is an IProperty, so callers can both read it and watch it for changes.
  /// </summary>
  public interface ISystemHost
  {
    IProperty<bool> HasCommunicationError { get; }
  }

  /// <summary>
  /// Facts about the host's operating system and .NET installations. The runtime and framework
  /// queries take an architecture, while GetFolderPath and Expand also accept a null architecture.
  /// </summary>
  public interface IHostEnvironment
  {
    OperatingSystem OSVersion { get; }
    JetPlatform RuntimePlatform { get; }
    bool IsElevatedProcess { get; }
    bool IsNetCoreInstalled { get; }
    IReadOnlyCollection<JetArchitecture> Architectures { get; }
    IReadOnlyCollection<Version> GetInstalledRuntimeVersions(JetArchitecture architecture);
    IReadOnlyCollection<Version> GetInstalledFrameworkVersions(JetArchitecture architecture, Version runtimeVersion);
    string GetRuntimeDirectory(JetArchitecture architecture, Version runtimeVersion);
    string GetFolderPath(JetArchitecture? architecture, Environment.SpecialFolder specialFolder);
    string Expand(JetArchitecture? architecture, string str);
  }

  /// <summary>
  /// File operations on the host. Each remote path names a file on the host and each local path
  /// names one on this machine. Temp files are created with a lifetime and a name prefix.
  /// </summary>
  public interface IHostFile
  {
    bool ExistsFile(string remoteFile);
    string CreateGlobalTempFile(Lifetime lifetime, string prefix);
    string CreateUserTempFile(Lifetime lifetime, string prefix);
    long GetFileLength(string remoteFile);
    void PutFile(IProgressIndicator progress, string localFile, string remoteFile);
    void GetFile(IProgressIndicator progress, string localFile, string remoteFile);
    void DeleteFile(string remoteFile);
    /// <summary>
    /// The mode chooses between overwriting an existing destination and failing on it.
    /// </summary>
    void CopyFile(IProgressIndicator progress, string remoteSourceFile, string remoteDestinationFile, CopyFileMode mode);
    void MoveFile(IProgressIndicator progress, string remoteSourceFile, string remoteDestinationFile, MoveFileMode mode);
  }

  /// <summary>
  /// Directory operations on the host; the child listings filter names by a search pattern.
  /// </summary>
  public interface IHostDirectory
  {
    bool ExistsDirectory(string remotePath);
    string CreateGlobalTempDirectory(Lifetime lifetime, string prefix);
    string CreateUserTempDirectory(Lifetime lifetime, string prefix);
    void CreateDirectory(string remotePath);
    void DeleteDirectory(string remotePath);
    string[] GetChildDirectories(string remotePath, string searchPattern);
    string[] GetChildFiles(string remotePath, string searchPattern);
  }

  public interface IHostService
  {
    IEnumerable<WindowsServiceInfo> GetServices();
  }

  public interface IHostBrowser
  {
    string GetDefaultInternetBrowser();
    IEnumerable<InternetBrowserInfo> GetInternetBrowsers();
  }

  /// <summary>
  /// IsValidExecutable returns whether the path is valid and reports the resolved path through its
  /// out parameter.
  /// </summary>
  public interface IHostExecutable
  {
    bool IsValidExecutable(string path, out FileSystemPath resultingPath);
    FileSystemPath GetPathToExecutable(string path);
  }

  /// <summary>
  /// A running profiling session on a host.
  /// </summary>
  public interface IHostProfileSubscription
  {
  }

  /// <summary>
  /// Used by CopyFile: Overwrite replaces an existing destination, and FailIfExists makes the copy
  /// fail instead.
  /// </summary>
  public enum CopyFileMode
  {
    Overwrite,
    FailIfExists
  }

  /// <summary>
  /// Used by MoveFile with the same meaning as the copy modes.
  /// </summary>
  public enum MoveFileMode
  {
    Overwrite,
    FailIfExists
  }

  /// <summary>
  /// A flags enum whose only member is None, which is zero; LocalHost's CleanUp ignores the flags.
  /// </summary>
  [Flags]
  public enum HostCleanUpFlags
  {
    None = 0
  }

  /// <summary>
  /// Element types of the host listings; none of them declares members here.
  /// </summary>
  public sealed class ProcessInfo
  {
  }

  public sealed class IISExpressInfo
  {
  }

  public sealed class IISSiteInfo
  {
  }

  public sealed class WcfHostInfo
  {
  }

  public sealed class PackageInfo
  {
  }

  public sealed class MonoInfo
  {
  }

  public sealed class WindowsServiceInfo
  {
  }

  public sealed class InternetBrowserInfo
  {
  }
}
