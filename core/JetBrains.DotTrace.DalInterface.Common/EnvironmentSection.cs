using JetBrains.Profiler.Snapshot.Storage.Sections;

namespace JetBrains.DotTrace.DalInterface.Common
{
  /// <summary>
  /// Where the snapshot was taken. The snapshot stores the program's command line only; what it
  /// does not store is null.
  /// </summary>
  public sealed class EnvironmentSection
  {
    public EnvironmentSection(SnapshotInfoSection info)
    {
      CommandLine = string.IsNullOrEmpty(info.Arguments) ? info.FileName : info.FileName + " " + info.Arguments;
    }

    public string CommandLine { get; }
    public string OsName => null;
    public string BuildVersion => null;
    public string RuntimeName => null;
  }
}
