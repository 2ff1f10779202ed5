using System;

namespace JetBrains.Profiler.Snapshot.Common
{
  /// <summary>
  /// The file is no snapshot of the expected kind.
  /// </summary>
  public class UnsupportedFormatException : Exception
  {
    public UnsupportedFormatException(string message) : base(message) { }
  }

  /// <summary>
  /// A section was written in another version than the reader takes.
  /// </summary>
  public class VersionMismatchException : Exception
  {
    public VersionMismatchException(string message) : base(message) { }
  }
}
