/*
 * Keeps at most one current snapshot: Open closes the previous one, loads the new one under a
 * nested lifetime, adds it to the recent snapshots and then publishes it through CurrentSnapshot,
 * and Close undoes these steps. The two data rules registered in the constructor read that state,
 * so actions find the snapshot and its recent entry. OpenAside loads another snapshot under the
 * caller's lifetime and leaves the current state alone.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.Catalogs;
using JetBrains.Application.Components;
using JetBrains.Application.DataContext;
using JetBrains.Application.Parts;
using JetBrains.Common.SnapshotManagement;
using JetBrains.Common.SnapshotManager;
using JetBrains.DataFlow;
using JetBrains.dotTrace.SnapShotApi;
using JetBrains.dotTrace.SnapShotApi.Performance;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Snapshot.Storage;
using JetBrains.Util;

namespace JetBrains.dotTrace.SnapshotsManagement
{
  /// <summary>
  /// Opens a snapshot with the snapshot components of the active zones, keeps it in the recent
  /// snapshots (temporary when it lies in the temporary snapshots folder) and gives it and its
  /// entry to actions.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class SnapshotManager : ISnapshotManager
  {
    [NotNull] private readonly Lifetime myLifetime;
    [NotNull] private readonly PartCatalog myCatalog;
    [NotNull] private readonly ComponentContainer myShell;
    [NotNull] private readonly ISnapshotManagerUi myUi;
    [NotNull] private readonly IRecentSnapshotsStorage myRecentSnapshots;
    /// <summary>
    /// Set only after loading succeeds; Close terminates and clears it.
    /// </summary>
    [CanBeNull] private LifetimeDefinition mySnapshotLifetime;
    [CanBeNull] private IRecentSnapshot myRecentSnapshot;

    public SnapshotManager(Lifetime lifetime, PartCatalog catalog, ComponentContainer shell, ISnapshotManagerUi ui,
      IRecentSnapshotsStorage recentSnapshots, DataContexts dataContexts)
    {
      myLifetime = lifetime;
      myCatalog = catalog;
      myShell = shell;
      myUi = ui;
      myRecentSnapshots = recentSnapshots;
      // The as cast yields null both when no snapshot is open and when the current one is not a
      // PerformanceSnapshot.
      dataContexts.RegisterDataRule(lifetime, "Snapshot", DataConstants.Snapshot, _ => CurrentSnapshot.Value as PerformanceSnapshot);
      // Checking CurrentSnapshot keeps a stale entry from showing once the snapshot is gone.
      dataContexts.RegisterDataRule(lifetime, "RecentSnapshot", DataConstants.RecentSnapshot, _ => CurrentSnapshot.Value == null ? null : myRecentSnapshot);
    }

    /// <summary>
    /// The folder the profiler writes its snapshots to until the user saves them.
    /// </summary>
    public static FileSystemPath TemporarySnapshotsFolder => FileSystemPath.Parse(Path.Combine(Path.GetTempPath(), "Snapshots"));

    public IProperty<ISnapshot> CurrentSnapshot { get; } = new Property<ISnapshot>("CurrentSnapshot");

    public void Open(FileSystemPath indexFile, string presentableName, string reason)
    {
      // Closing first ends the previous snapshot's lifetime, so if loading then fails, no snapshot
      // is current.
      Close();
      // Nested in the manager's lifetime, so the snapshot also ends when the manager does.
      var definition = myLifetime.CreateNested();
      try
      {
        var snapshot = Load(definition.Lifetime, indexFile, presentableName);
        mySnapshotLifetime = definition;
        // Only the direct parent is compared: an index file in a subfolder of the temporary folder
        // is not marked temporary.
        myRecentSnapshot = myRecentSnapshots.Add(indexFile, indexFile.Parent == TemporarySnapshotsFolder);
        // Set last, so listeners see the snapshot only after its lifetime and recent entry are in
        // place.
        CurrentSnapshot.Value = snapshot;
      }
      catch
      {
        // Ends whatever the partly loaded snapshot bound to the lifetime before the exception
        // reaches the caller.
        definition.Terminate();
        throw;
      }
    }

    public void Close()
    {
      // Returns early when nothing is open, so repeated calls do nothing.
      if (CurrentSnapshot.Value == null) return;
      // Cleared before the lifetime ends, so listeners drop the snapshot before its components are
      // torn down.
      CurrentSnapshot.Value = null;
      myRecentSnapshot = null;
      mySnapshotLifetime?.Terminate();
      mySnapshotLifetime = null;
    }

    public bool SaveSnapshotAs(ISnapshot snapshot, Action<FileSystemPath> onSaved, string preferredName)
    {
      var target = myUi.SaveSnapshotDialog(preferredName);
      if (target == null) return false;
      // A failed or cancelled copy returns false without calling onSaved.
      if (!myUi.ExecuteTask("Saving snapshot", progress => SnapshotUtil.Copy(progress, snapshot.IndexFile, target)))
        return false;
      onSaved(target);
      return true;
    }

    public ISnapshot OpenAside(Lifetime lifetime, FileSystemPath indexFile)
    {
      try
      {
        // The caller's lifetime owns this snapshot; the current snapshot and the recent list are
        // not touched.
        return Load(lifetime, indexFile, null, true);
      }
      catch (Exception e)
      {
        // Unlike Open, failures are shown to the user and turned into null instead of thrown.
        myUi.ShowError("Cannot open the snapshot", e.Message);
        return null;
      }
    }

    /// <summary>
    /// A snapshot opened aside (the other side of a comparison) gets only the components asked of it,
    /// none that start with the container (its own tabs, its close prompt).
    /// </summary>
    private PerformanceSnapshot Load(Lifetime lifetime, FileSystemPath indexFile, string presentableName, bool aside = false)
    {
      var snapshot = new PerformanceSnapshot(lifetime, indexFile, presentableName, myShell);
      // Every snapshot component type of the active zones is registered; when aside, only those
      // whose instantiation is on demand.
      snapshot.ComponentContainer.Register(myCatalog.GetComponents<SnapshotComponentAttribute>(myCatalog.ActiveZones)
        .Where(t => !aside || t.GetCustomAttribute<SnapshotComponentAttribute>().Instantiation.IsDemand()));
      snapshot.ComponentContainer.Compose();
      return snapshot;
    }
  }
}
