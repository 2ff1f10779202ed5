using System.Linq;
using JetBrains.Annotations;
using JetBrains.Application.Environment;
using JetBrains.Diagnostics;
using JetBrains.Util.Logging;

namespace JetBrains.Common.Util.Logging
{
  public static class LoggingInitializer
  {
    /// <summary>
    /// Information and above, unless the command line's /LogLevel says otherwise.
    /// </summary>
    public static void Initialize([NotNull] IProductCommandLine commandLine) => Initialize(commandLine, LoggingLevel.INFO, false, null, null);

    /// <summary>
    /// Sets the logging level: the command line's "/LogLevel=LEVEL" key, else the given level.
    /// </summary>
    public static void Initialize([NotNull] IProductCommandLine commandLine, LoggingLevel defaultLevel, bool append,
      [CanBeNull] string logFile, [CanBeNull] string category)
    {
      var key = commandLine.Arguments.FirstOrDefault(a => a.StartsWith("/LogLevel="));
      Logger.Level = key != null && System.Enum.TryParse(key.Substring("/LogLevel=".Length), true, out LoggingLevel level) ? level : defaultLevel;
    }
  }
}
