namespace JetBrains.Common.Util.Shell.ConsoleHelpers
{
  /// <summary>
  /// The exit code that components of a console application set for its process.
  /// </summary>
  public class ConsoleApplicationExitCode
  {
    public int? ExitCode { get; set; }
  }
}
