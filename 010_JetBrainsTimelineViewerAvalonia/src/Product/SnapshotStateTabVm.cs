/*
 * View model for one document tab showing one state of a multiple-state snapshot file group. Tabs
 * of the same group share one loader callback. A tab either copies the callback from a sibling
 * when constructed, or receives it in Setup and then passes it to siblings that lack one.
 * Selecting an unloaded tab calls that loader with the tab's state index. Selecting a tab also
 * clears selection on every other document and writes the index back to the group. All
 * subscriptions and the content lifetime end when the tab lifetime is disposed.
 */
using System;
using System.Linq;
using JetBrains.Application.Components;
using JetBrains.Application.DataContext;
using JetBrains.Common.Util.DataPipes;
using JetBrains.DataFlow;
using JetBrains.DotTrace.Features.ShellComponents.Local;
using JetBrains.Lifetimes;
using JetBrains.Standalone.Shell.Avalonia.Layout;
using JetBrains.Util;

namespace JetBrains.TimelineViewer.Avalonia.Product
{
  public class SnapshotStateTabVm : IDocumentHeader, IDataRuleProvider, IDisposable
  {
    private readonly SnapshotStateTabManagerComponent myContainer;
    private readonly LifetimeDefinition myTabLifetime = new();
    /// <summary>
    /// Loader callback shared within a state group, taking a state index; it stays null until some
    /// tab of the group has been set up.
    /// </summary>
    private Action<int> myLoadOtherSnapshotInstance;
    /// <summary>
    /// True only after Setup, meaning this tab itself holds loaded content.
    /// </summary>
    private bool myWasLoaded;

    public IProperty<FileSystemPath> Path { get; }
    public IProperty<string> Title { get; }

    public MultipleStateFileGroup StateGroup { get; }
    /// <summary>
    /// Counts the earlier documents with the same path. For example, with documents [A(p1), B(p2),
    /// C(p1)], C's index is 1 and A's is 0.
    /// </summary>
    public int StateIndex => myContainer.Documents.TakeWhile(x => !ReferenceEquals(x, this)).Cast<SnapshotStateTabVm>().Count(x => x.Path.Value == Path.Value);

    public IDataController<IComponentContainer> SnapshotComponentContainer { get; }
    public IProperty<bool> IsSelected { get; }
    public IProperty<bool> IsLoaded { get; }

    public SnapshotStateTabVm(SnapshotStateTabManagerComponent container,
                              MultipleStateFileGroup stateGroup,
                              int initialIndex,
                              IProperty<FileSystemPath> snapshotOrigin,
                              bool isLoaded)
    {
      myContainer = container;
      StateGroup = stateGroup;
      Title = stateGroup.GetLabelByIndex(initialIndex);
      Path = snapshotOrigin;
      IsSelected = new Property<bool>(nameof(IsSelected)) { Value = stateGroup.SelectedIndex == initialIndex };
      IsLoaded = new Property<bool>(nameof(IsLoaded)) { Value = isLoaded };
      // Copies the loader from a sibling in the same group that already has one, so a tab created
      // after loading can still trigger loading.
      myLoadOtherSnapshotInstance = myContainer.Documents.OfType<SnapshotStateTabVm>().Where(x => x.StateGroup == StateGroup).FirstOrDefault(x => x.myLoadOtherSnapshotInstance != null)?.myLoadOtherSnapshotInstance;
      SnapshotComponentContainer = DataProviders.Create<IComponentContainer>();

      // Cancels any change to an empty or whitespace title, so the old title stays.
      Title.BeforeChange.Advise(myTabLifetime.Lifetime, x =>
      {
        if (!x.HasNew)
          return;

        if (string.IsNullOrWhiteSpace(x.New))
          x.Cancel = true;
      });

      // Reacts only when IsSelected turns true; deselection does nothing.
      IsSelected.Change.Advise(myTabLifetime.Lifetime, x =>
      {
        if (!x.HasNew || !x.New)
          return;

        foreach (var document in myContainer.Documents.Where(y => !ReferenceEquals(y, this)))
          document.IsSelected.Value = false;

        // An unloaded tab asks the shared loader to load its instance, passing its state index.
        if (!myWasLoaded)
          myLoadOtherSnapshotInstance?.Invoke(StateIndex);
        // The group's selected index follows the tab, whether or not it was loaded.
        stateGroup.SelectedIndex = StateIndex;
        // Only a loaded tab that holds a loader becomes the container's selected document.
        if (myWasLoaded && myLoadOtherSnapshotInstance != null)
        {
          myContainer.SelectedDocument.Value = this;
        }
      });
    }

    /// <summary>
    /// Called once this tab's content is ready. It ties content disposal to the tab lifetime and
    /// marks the tab loaded.
    /// </summary>
    public void Setup(IDataProvider<IComponentContainer> componentContainer, LifetimeDefinition contentLifetime, Action<int> loadOtherSnapshotInstance)
    {
      // Ending the tab lifetime also terminates the content lifetime definition.
      myTabLifetime.Lifetime.OnTermination(contentLifetime);
      myLoadOtherSnapshotInstance = loadOtherSnapshotInstance;
      IsLoaded.Value = true;
      myWasLoaded = true;

      componentContainer.FlowInto(myTabLifetime.Lifetime, SnapshotComponentContainer);

      // Passes the loader to siblings created before loading, which could not copy it in their
      // constructors.
      foreach (var tab in myContainer.Documents.OfType<SnapshotStateTabVm>().Where(x => x.StateGroup == StateGroup && x.myLoadOtherSnapshotInstance == null))
        tab.myLoadOtherSnapshotInstance = loadOtherSnapshotInstance;
    }

    public void Select()
    {
      IsSelected.Value = true;
      StateGroup.SelectedIndex = StateIndex;
    }

    public void Close() => myContainer.Close(this);

    /// <summary>
    /// StateIndex is read before the lifetime is disposed, then the group item at that index is
    /// deleted.
    /// </summary>
    public void Delete()
    {
      StateGroup.DeleteItem(StateIndex);
      myTabLifetime.Dispose();
    }

    public void Dispose() => myTabLifetime.Dispose();

    /// <summary>
    /// Puts the tab container into the data context as the document selector and this tab as the
    /// document header.
    /// </summary>
    public System.Collections.Generic.IEnumerable<IDataRule> GetDataRules() =>
      Application.DataContext.DataRules.AddRule(DocumentSelectorConstants.DocumentSelector.Id, DocumentSelectorConstants.DocumentSelector, myContainer)
        .AddRule(DocumentSelectorConstants.DocumentHeader.Id, DocumentSelectorConstants.DocumentHeader, this);
  }
}
