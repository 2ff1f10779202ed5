/*
 * Satisfies IRecentSnapshotsUtils with operations that do no work. Each returns an already
 * completed task, so awaiting callers continue at once and no snapshot list or file is touched.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Common.SnapshotManagement;
using JetBrains.Util;

namespace JetBrains.dotTrace.Configuration2Xml.Product.Components
{
  [ShellComponent(Instantiation.ShellMainThread)]
  public class RecentSnapshotUtils : IRecentSnapshotsUtils
  {
    public Task Save(IRecentSnapshot artifact)
    {
      return Task.CompletedTask;
    }

    public Task Open(IRecentSnapshot artifact, string origin = default(string))
    {
      return Task.CompletedTask;
    }

    public Task<IRecentSnapshot> Import(FileSystemPath packedFilePath)
    {
      // Import always completes with null, so callers get no snapshot back.
      return Task.FromResult<IRecentSnapshot>(null);
    }

    public Task<FileSystemPath> Export(IRecentSnapshot artifact, FileSystemPath filePath)
    {
      // Export completes with the path it was given, and both removal methods below hand back
      // their input sequence unchanged.
      return Task.FromResult(filePath);
    }

    public Task<IEnumerable<IRecentSnapshot>> RemoveFromList(IEnumerable<IRecentSnapshot> artifacts)
    {
      return Task.FromResult(artifacts);
    }

    public Task<IEnumerable<IRecentSnapshot>> RemoveFromDisk(IEnumerable<IRecentSnapshot> artifacts)
    {
      return Task.FromResult(artifacts);
    }

    public Task CleanupTempStorage()
    {
      return Task.CompletedTask;
    }
  }
}
