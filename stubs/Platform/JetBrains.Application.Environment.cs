// Stand-in for the maker's application environment: the command line, the loaded packages and the
// host-kind zones.
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Application.BuildScript.Application.Zones;

namespace JetBrains.Application.Environment
{
  /// <summary>
  /// The arguments the program was started with, without the program itself.
  /// </summary>
  public interface IProductCommandLine
  {
    IReadOnlyList<string> Arguments { get; }

    /// <summary>
    /// The arguments that are no /Key=Value pair.
    /// </summary>
    IReadOnlyList<string> NonKeyedParameters { get; }

    /// <summary>
    /// The value of /Key=Value (or -Key=Value); null when absent.
    /// </summary>
    string TryGetKeyValue(string key);
  }

  public sealed class ProductCommandLine : IProductCommandLine
  {
    public ProductCommandLine(IEnumerable<string> arguments) { Arguments = arguments.ToList(); }

    public IReadOnlyList<string> Arguments { get; }

    public IReadOnlyList<string> NonKeyedParameters => Arguments.Where(a => KeyOf(a) == null).ToList();

    public string TryGetKeyValue(string key) =>
      Arguments.Where(a => KeyOf(a) == key).Select(a => a.Substring(a.IndexOf('=') + 1)).FirstOrDefault();

    private static string KeyOf(string argument) =>
      (argument.StartsWith("/") || argument.StartsWith("-")) && argument.IndexOf('=') > 1
        ? argument.Substring(1, argument.IndexOf('=') - 1)
        : null;
  }

  /// <summary>
  /// Base of the components that set up logging from the command line's keys.
  /// </summary>
  public class ApplyCommandLineKeysToLogger
  {
    public ApplyCommandLineKeysToLogger(IProductCommandLine commandLine) { }
  }

  /// <summary>
  /// An environment component the shell waits for before it starts.
  /// </summary>
  public interface IEnvLifecycleRequiredForStartingShell
  {
  }

  /// <summary>
  /// The assemblies the host loaded its components from.
  /// </summary>
  public sealed class ApplicationPackages
  {
  }

  /// <summary>
  /// Active when the host runs on Windows.
  /// </summary>
  public interface IWindowsNtHostZone : IZone
  {
  }
}
