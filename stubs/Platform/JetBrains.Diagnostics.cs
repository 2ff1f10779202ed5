// Stand-in for the maker's diagnostics library: leveled, formatted log messages.
using JetBrains.Util;

namespace JetBrains.Diagnostics
{
  public enum LoggingLevel
  {
    ERROR,
    WARN,
    INFO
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
  }
}
