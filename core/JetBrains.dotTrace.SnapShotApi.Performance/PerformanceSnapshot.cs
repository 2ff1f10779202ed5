using System.Linq;
using JetBrains.Annotations;
using JetBrains.Application.Components;
using JetBrains.DotTrace.DalInterface.Common;
using JetBrains.Common.Util.Snapshot;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Snapshot.Interface;
using JetBrains.Profiler.Snapshot.Performance.Sections;
using JetBrains.Profiler.Snapshot.Storage;
using JetBrains.Profiler.Snapshot.Storage.Sections;
using JetBrains.Util;

namespace JetBrains.dotTrace.SnapShotApi.Performance
{
  /// <summary>
  /// An opened performance snapshot: its sections as stored, the program it profiled and its call
  /// tree.
  /// </summary>
  public class PerformanceSnapshot : ISnapshot
  {
    [CanBeNull] private readonly string myPresentableName;

    public PerformanceSnapshot([NotNull] Lifetime lifetime, [NotNull] FileSystemPath indexFile, [CanBeNull] string presentableName,
      [CanBeNull] ComponentContainer parent)
    {
      IndexFile = indexFile;
      LastSavedLocation = indexFile;
      myPresentableName = presentableName;
      using (var storage = SnapshotUtil.Open(indexFile, System.IO.FileShare.Read | System.IO.FileShare.Delete, StreamType.UserStream))
      {
        RawSnapshot = storage;
        var info = storage.Sections.FirstOrDefault(s => s.Type == ExecutionSectionType.Info);
        Info = info == null ? new SnapshotInfoSection() : SnapshotInfoSection.Read(info);
        var callTree = storage.Sections.FirstOrDefault(s => s.Type == ExecutionSectionType.CallTree);
        if (callTree != null) CallTree = new CallTreeSection(callTree, CallTreeSection.CurrentVersion);
      }
      Environment = new EnvironmentSection(Info);
      ComponentContainer = new ComponentContainer(lifetime, "Snapshot " + indexFile.Name, parent);
      ComponentContainer.RegisterInstance(this);
    }

    public FileSystemPath IndexFile { get; }
    public FileSystemPath LastSavedLocation { get; private set; }
    public ComponentContainer ComponentContainer { get; }
    public StorageSnapshot RawSnapshot { get; }
    public SnapshotInfoSection Info { get; }
    public EnvironmentSection Environment { get; }

    [CanBeNull]
    public CallTreeSection CallTree { get; }

    public bool IsSamplingMode => Info.ProfilingType == "Sampling";

    /// <summary>
    /// The unit of the call tree's times.
    /// </summary>
    public string TimeResolution => "Microseconds";

    public string PresentableName() => string.IsNullOrEmpty(myPresentableName) ? IndexFile.NameWithoutExtension : myPresentableName;

    public void LockWithMe(FileSystemPath savedLocation) => LastSavedLocation = savedLocation;
  }
}
