// Stand-in for the maker's diagnostics library: assertions and leveled, formatted log messages.
using System;
using JetBrains.Util;

namespace JetBrains.Diagnostics
{
  public static class Assertion
  {
    /// <summary>
    /// Returns the value, or throws with the message when it is null.
    /// </summary>
    public static T NotNull<T>(this T value, string message) where T : class =>
      value ?? throw new InvalidOperationException(message);
  }

  public static class LoggerEx
  {
    public static void LogMessage(this ILogger logger, LoggingLevel level, string message, params object[] args)
    {
      var text = args.Length == 0 ? message : string.Format(message, args);
      if (level == LoggingLevel.ERROR) logger.Error(text);
      else if (level == LoggingLevel.WARN) logger.Warn(text);
      else logger.Info(text);
    }

    /// <summary>
    /// Written only when the log level is verbose.
    /// </summary>
    public static void Trace(this ILogger logger, string message, params object[] args)
    {
      if (JetBrains.Util.Logging.Logger.Level >= LoggingLevel.VERBOSE) logger.Info(string.Format(message, args));
    }
  }
}
