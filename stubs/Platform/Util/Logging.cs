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

namespace JetBrains.Util.Logging
{
  public static class Logger
  {
    public static ILogger GetLogger<T>() => GetLogger(typeof(T).Name);

    public static ILogger GetLogger(string category) => new TextLogger(category);

    public static ILogger GetLogger(Type type) => GetLogger(type.Name);

    private sealed class TextLogger : ILogger
    {
      private readonly string myCategory;

      public TextLogger(string category) { myCategory = category; }

      public void Error(string message) => Write("ERROR", message);
      public void Warn(string message) => Write("WARN", message);
      public void Info(string message) => Write("INFO", message);
      public void Error(Exception exception, string message = null) => Write("ERROR", (message == null ? "" : message + ": ") + exception);

      private void Write(string level, string message) => Console.Error.WriteLine($"{level} [{myCategory}] {message}");
    }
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
