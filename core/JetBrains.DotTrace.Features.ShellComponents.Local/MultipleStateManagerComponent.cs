/*
 * Keeps one state group for each snapshot file path. Groups are made on first request, re-keyed
 * when their file is renamed, and dropped when snapshots close.
 */
using System.Collections.Generic;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.Util;

namespace JetBrains.DotTrace.Features.ShellComponents.Local
{
  /// <summary>
  /// The saved states of the open snapshots, one group a snapshot file.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class MultipleStateManagerComponent
  {
    private readonly Dictionary<FileSystemPath, MultipleStateFileGroup> myGroups = new Dictionary<FileSystemPath, MultipleStateFileGroup>();

    public MultipleStateFileGroup GetStateGroup(FileSystemPath snapshot)
    {
      // A path seen for the first time gets a new group, stored before it is returned, so later
      // calls with that path get the same group.
      if (!myGroups.TryGetValue(snapshot, out var group))
        myGroups[snapshot] = group = new MultipleStateFileGroup(snapshot);
      return group;
    }

    public bool TryGetStateGroup(FileSystemPath snapshot, out MultipleStateFileGroup group) => myGroups.TryGetValue(snapshot, out group);

    /// <summary>
    /// The snapshot was renamed: its states go with it.
    /// </summary>
    public void MoveFile(FileSystemPath oldPath, FileSystemPath newPath)
    {
      // A path without a group is ignored. Otherwise the group is told its new path and stored
      // under it, replacing any group already there.
      if (!myGroups.TryGetValue(oldPath, out var group)) return;
      myGroups.Remove(oldPath);
      group.MoveTo(newPath);
      myGroups[newPath] = group;
    }

    public void CloseSnapshots(IEnumerable<FileSystemPath> snapshots)
    {
      // Paths without a group are skipped, because Remove then does nothing.
      foreach (var snapshot in snapshots) myGroups.Remove(snapshot);
    }
  }
}
