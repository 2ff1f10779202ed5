// Stand-in for the maker's logging: every message goes to the standard error stream.
using System;

namespace JetBrains.Util
{
  public interface ILogger
  {
    void Error(string message);
    void Warn(string message);
    void Info(string message);
    void Error(Exception exception, string message = null);
  }
}

namespace JetBrains.Util
{
  public static class LoggerSilentEx
  {
    /// <summary>
    /// Logs the exception and shows nothing.
    /// </summary>
    public static void LogExceptionSilently(this ILogger logger, Exception exception) => logger.Error(exception);
  }
}

namespace JetBrains.Util.Logging
{
  using JetBrains.Diagnostics;

  /// <summary>
  /// Whose code threw an exception that was caught.
  /// </summary>
  public enum ExceptionOrigin
  {
    CurrentProject
  }

  public static class LoggerCatchEx
  {
    /// <summary>
    /// The function's result; when it throws, the exception is logged and the result is default.
    /// </summary>
    public static T Catch<T>(this ILogger logger, Func<T> func, ExceptionOrigin origin)
    {
      try
      {
        return func();
      }
      catch (Exception e)
      {
        logger.Error(e);
        return default(T);
      }
    }

    public static void CatchSilent(this ILogger logger, Action action)
    {
      try
      {
        action();
      }
      catch (Exception e)
      {
        logger.Warn(e.Message);
      }
    }
  }

  public static class Logger
  {
    /// <summary>
    /// Messages below it are dropped.
    /// </summary>
    public static LoggingLevel Level { get; set; } = LoggingLevel.INFO;

    public static void LogMessage(string message) => LogMessage(LoggingLevel.INFO, message);

    public static ILogger GetLogger<T>() => GetLogger(typeof(T).Name);

    public static ILogger GetLogger(string category) => new TextLogger(category);

    /// <summary>
    /// Runs the action; an exception that escapes it is logged and does not reach the caller.
    /// </summary>
    public static void Catch(Action action)
    {
      try
      {
        action();
      }
      catch (Exception e)
      {
        LogException(e);
      }
    }

    public static void LogException(Exception exception) => GetLogger("Exception").Error(exception);

    public static void LogMessage(LoggingLevel level, string message) => GetLogger("Log").LogMessage(level, message);

    public static ILogger GetLogger(Type type) => GetLogger(type.Name);

    private sealed class TextLogger : ILogger
    {
      private readonly string myCategory;

      public TextLogger(string category) { myCategory = category; }

      public void Error(string message) => Write(LoggingLevel.ERROR, message);
      public void Warn(string message) => Write(LoggingLevel.WARN, message);
      public void Info(string message) => Write(LoggingLevel.INFO, message);
      public void Error(Exception exception, string message = null) => Write(LoggingLevel.ERROR, (message == null ? "" : message + ": ") + exception);

      private void Write(LoggingLevel level, string message)
      {
        if (Level >= level) Console.Error.WriteLine($"{level} [{myCategory}] {message}");
      }
    }
  }
}

namespace JetBrains.Diagnostics
{
  public enum LoggingLevel
  {
    OFF,
    ERROR,
    WARN,
    INFO,
    VERBOSE
  }
}

namespace JetBrains.Util.Diagnostics
{
  public static class LoggerEx
  {
    /// <summary>
    /// Runs the action; an exception that escapes it is logged and does not reach the caller.
    /// </summary>
    public static void CatchAsOuterDataError(this ILogger logger, Action action)
    {
      try
      {
        action();
      }
      catch (Exception e)
      {
        logger.Error(e);
      }
    }
  }
}
