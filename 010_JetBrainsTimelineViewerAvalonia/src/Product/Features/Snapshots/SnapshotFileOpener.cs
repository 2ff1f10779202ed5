/*
 * Opens snapshots as documents in the timeline viewer. At startup the constructor takes the first
 * command-line argument that is not a /Key=value switch and opens it. Open first reads the
 * snapshot to check it and reports read failures as an error message. Show then gives the document
 * manager a factory that builds a component container for each state. Each piece of loaded content
 * can call back into Show with another state index, which switches states under the same title and
 * path properties.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.Components;
using JetBrains.Application.Environment;
using JetBrains.Application.Parts;
using JetBrains.Common.Util.DataPipes;
using JetBrains.DataFlow;
using JetBrains.DotTrace.Features;
using JetBrains.DotTrace.Features.ShellComponents.Local;
using JetBrains.DotTrace.Features.UI.Utils.Messangers;
using JetBrains.DotTrace.ViewModel.UndoRedo;
using JetBrains.Lifetimes;
using JetBrains.Profiler.Snapshot.Common;
using JetBrains.Profiler.Snapshot.Storage;
using JetBrains.Timeline.Standalone.Product.ViewModel;
using JetBrains.Util;

namespace JetBrains.TimelineViewer.Avalonia.Product.Features.Snapshots
{
  /// <summary>
  /// Opens the snapshot given on the command line (keys such as /Reason=… aside) as the viewer's
  /// document, one state at a time.
  /// </summary>
  [ShellComponent(Instantiation.ContainerAsyncPrimaryThread)]
  public class SnapshotFileOpener
  {
    [NotNull] private readonly ITimelineDocumentManager myDocumentManager;
    [NotNull] private readonly MultipleStateManagerComponent myStateManager;
    [NotNull] private readonly ErrorMessenger myMessenger;

    public SnapshotFileOpener([NotNull] IProductCommandLine commandLine, [NotNull] ITimelineDocumentManager documentManager,
      [NotNull] MultipleStateManagerComponent stateManager, [NotNull] ErrorMessenger messenger)
    {
      myDocumentManager = documentManager;
      myStateManager = stateManager;
      myMessenger = messenger;
      // The pattern matches switches such as /Reason=x; an argument such as snap.dat, or /x
      // without an equals sign, is taken as the file.
      var file = commandLine.Arguments.FirstOrDefault(a => !Regex.IsMatch(a, "^/[A-Za-z]+="));
      // Nothing is opened when there are no arguments or when every argument is a switch.
      if (file != null) Open(FileSystemPath.Parse(file));
    }

    /// <summary>
    /// A file that is missing or no snapshot gives a message and opens nothing.
    /// </summary>
    public void Open([NotNull] FileSystemPath snapshot)
    {
      try
      {
        // Read here only to validate the file; the result is discarded, and LoadState reads the
        // file again.
        SnapshotContentVm.Read(snapshot);
      }
      catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is UnsupportedFormatException ||
                                e is VersionMismatchException || e is MultiFileSnapshotStorageException)
      {
        // Only these failure kinds become a message; any other exception propagates to the caller.
        myMessenger.ShowError($"Cannot open '{snapshot.FullPath}': {e.Message}");
        return;
      }
      // Title and path are shared by every state shown for this snapshot, so switching states
      // keeps the same ones.
      var title = new Property<string>("documentTitle", snapshot.Name);
      var path = new Property<string>("documentPath", snapshot.FullPath);
      Show(snapshot, null, title, path);
    }

    /// <summary>
    /// The manager is given a factory rather than content, and calls it with a lifetime that bounds
    /// that state's container.
    /// </summary>
    private void Show(FileSystemPath snapshot, int? stateIndex, IProperty<string> title, IProperty<string> path) =>
      myDocumentManager.ShowContent(lifetime => LoadState(lifetime, snapshot, stateIndex, title, path), title, path);

    /// <summary>
    /// The components of one state: the snapshot's view and the state's filter history.
    /// </summary>
    private SnapshotBoundContent LoadState(Lifetime lifetime, FileSystemPath snapshot, int? stateIndex, IProperty<string> title,
      IProperty<string> path)
    {
      var group = myStateManager.GetStateGroup(snapshot);
      // The container and the instances registered in it live for the lifetime the document
      // manager passes in.
      var container = new ComponentContainer(lifetime, "Snapshot state");
      container.RegisterInstance(SnapshotContentVm.Read(snapshot));
      // A null stateIndex means the group's currently selected state, so 2 takes the third state's
      // filters while null follows the group's selection.
      container.RegisterInstance(new SnapshotUndoRedoVm(group.GetFilters(stateIndex ?? group.SelectedIndex).Select(f => new FilterHistoryVm(f)).ToList()));
      var provider = DataProviders.Create<IComponentContainer>();
      provider.Value = container;
      // The callback lets the content show another state of the same snapshot by index, reusing
      // the same title and path.
      return new SnapshotBoundContent(provider, stateIndex, index => Show(snapshot, index, title, path));
    }
  }
}
