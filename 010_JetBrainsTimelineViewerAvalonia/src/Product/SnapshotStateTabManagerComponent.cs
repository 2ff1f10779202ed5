/*
 * Keeps the document tabs of the viewer in step with the snapshot state groups held by
 * MultipleStateManagerComponent: each tab is a SnapshotStateTabVm, and the tab list is exposed as
 * Documents. ShowContent closes the tabs of other snapshots, creates tabs for the snapshot's state
 * group if it has none yet, binds the new content to one tab and selects it. Clone and AddNew
 * append a tab for a new state in an existing group, and the Close methods choose which tab to
 * select before deleting tabs. The selected tab drives a data provider of the active component
 * container, and the myIsBindingEnabled flag decides whether a selection change also calls Select
 * on the tab.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.Components;
using JetBrains.Application.DataContext;
using JetBrains.Application.Parts;
using JetBrains.Application.Threading;
using JetBrains.Application.UI.ActionSystem.ActionBar;
using JetBrains.Application.UI.Components;
using JetBrains.Application.UI.ToolWindowManagement;
using JetBrains.Common.Util;
using JetBrains.Common.Util.DataPipes;
using JetBrains.DataFlow;
using JetBrains.DotTrace.DataStructures.ViewModelSharedInterfaces;
using JetBrains.DotTrace.Features;
using JetBrains.DotTrace.Features.ShellComponents.Local;
using JetBrains.DotTrace.Features.UI.Utils.Messangers;
using JetBrains.DotTrace.ViewModel;
using JetBrains.DotTrace.ViewModel._New.Other;
using JetBrains.Lifetimes;
using JetBrains.Standalone.Shell.Avalonia.Layout;
using JetBrains.Standalone.Shell.Avalonia.Layout.DocumentHosting;
using JetBrains.Standalone.Shell.Avalonia.Layout.ToolWindowSystem.Core;
using JetBrains.Standalone.Shell.Avalonia.MainWindow;
using JetBrains.Timeline.Standalone.Product.ViewModel;
using JetBrains.Timeline.Standalone.Product.ViewModel._22._1_REMOVE_Or_Rework.Annotations;
using JetBrains.TimelineViewer.Avalonia.Product.Features.Snapshots;
using JetBrains.Util;
using JetBrains.Util.Logging;

namespace JetBrains.TimelineViewer.Avalonia.Product
{
  /// <summary>
  /// Created on first demand and shared as one shell-wide instance, so every document shares the
  /// single tab list below.
  /// </summary>
  [ShellComponent(Instantiation.DemandAnyThreadSafe)]
  public class SnapshotStateTabManagerComponent : IActiveSnapshotComponentTracker, ITimelineDocumentManager, IDocumentSelector, IDataRuleProvider
  {
    private readonly Lifetime myLifetime;
    private readonly IDataSink<IComponentContainer> myComponentContainerSink;
    private readonly IDataProvider<IComponentContainer> myComponentContainerProvider;
    
    private readonly MultipleStateManagerComponent myStateManager;
    private readonly ILazy<SystemMenuComponent> mySystemMenu;
    private readonly ILazy<IViewerMigrationWarningViewModelBuilder> myLegacyAnnouncement;
    private readonly IThreading myThreading;
    /// <summary>
    /// While false, assigning SelectedDocument does not call Select on the tab. ShowContent turns
    /// it off while it rebuilds the tabs, and CloseAllSnapshots turns it off until the next
    /// ShowContent.
    /// </summary>
    private bool myIsBindingEnabled;
    private readonly ObservableCollection<SnapshotStateTabVm> mySnapshotStates = new ObservableCollection<SnapshotStateTabVm>();
    
    public IProperty<IActionMenu?> MainMenu => mySystemMenu.Value.MainMenu;
    public IReadOnlyList<IDocumentHeader> Documents => mySnapshotStates;
    public IProperty<IDocumentHeader?> SelectedDocument { get; } = new Property<IDocumentHeader?>("SelectedDocument");

    IDataProvider<IComponentContainer?> IActiveSnapshotComponentTracker.Provider => myComponentContainerProvider;
    
    IComponentContainer? IActiveSnapshotComponentTracker.Value =>
      myComponentContainerSink.ValueOrDefault();

    public SnapshotStateTabManagerComponent(
      Lifetime lifetime,
      MultipleStateManagerComponent stateManager,
      ILazy<SystemMenuComponent> systemMenu,
      ILazy<IViewerMigrationWarningViewModelBuilder> legacyAnnouncement,
      IThreading threading)
    {
      myLifetime = lifetime;
      myStateManager = stateManager;
      mySystemMenu = systemMenu;
      myLegacyAnnouncement = legacyAnnouncement;
      myThreading = threading;
      
      // Maps the selected header to its SnapshotComponentContainer, or to null when the header is
      // not a SnapshotStateTabVm.
      myComponentContainerProvider = SelectedDocument
        .ToDataProvider()
        .Transform(x => x is not SnapshotStateTabVm snapshotStateTabVm ? null : snapshotStateTabVm.SnapshotComponentContainer)
        .Flatten(true);
      
      // The sink holds the latest container for the component lifetime and backs
      // IActiveSnapshotComponentTracker.Value.
      myComponentContainerSink = myComponentContainerProvider.ToSink(lifetime);
      
      mySnapshotStates.CollectionChanged += (_, args) =>
      {
        // A tab reorder is repeated in the state group, found by the path of the moved tab at its
        // new position, so the group's state order follows the tab order.
        if (args.Action == NotifyCollectionChangedAction.Move)
          if (myStateManager.TryGetStateGroup(mySnapshotStates[args.NewStartingIndex].Path.Value, out var stateGroup))
            stateGroup.Move(args.OldStartingIndex, args.NewStartingIndex);
      };

      SelectedDocument.Change.Advise(lifetime, x =>
      {
        if (!myIsBindingEnabled)
          return;

        if (x.HasNew && x.New != null)
          x.New.Select();
      });
    }

    public void ShowContent(
      Func<Lifetime, SnapshotBoundContent> getContent,
      IProperty<string> documentTitle, 
      IProperty<string> documentPath)
    {
      // Exposes the path string as a parsed FileSystemPath property, which is later compared
      // against the tabs' paths.
      var snapshotPath = documentPath.Select("documentPath", x => FileSystemPath.Parse(x, FileSystemPathInternStrategy.Default));

      myIsBindingEnabled = false;

      // Keeps tabs of the same snapshot and tabs without a path, and closes every other tab.
      CloseSnapshots([..mySnapshotStates.Where(x => x.Path.Value != null && x.Path.Value != snapshotPath.Value)]);

      var stateGroup = myStateManager.GetStateGroup(snapshotPath.Value);
      // Nested in the component lifetime; the content, the tab setup and the rename subscription
      // below all end with it.
      var lifetimeDefinition = new LifetimeDefinition(myLifetime);

      // Creates tabs only when the group has none yet, and always at least one, even when NumFiles
      // is 0. Each index passed is the list count, so with an empty list and NumFiles 3 the tabs
      // get indices 0, 1 and 2.
      if (mySnapshotStates.All(x => x.StateGroup != stateGroup))
        for (var i = 0; i < Math.Max(1, stateGroup.NumFiles); ++i)
          mySnapshotStates.Add(new SnapshotStateTabVm(
            this,
            stateGroup,
            mySnapshotStates.Count, 
            snapshotPath,
            true));

      Logger.LogMessage("Creating document content");
      
      var stateContent = getContent(lifetimeDefinition.Lifetime);
      // The chosen state index is used directly as a list position, which relies on tab positions
      // matching state indices.
      var stateIndex = stateContent.StateIndex ?? stateGroup.SelectedIndex;
      var stateTab = mySnapshotStates[stateIndex];
      stateTab.Setup(stateContent.SnapshotComponentContainer, lifetimeDefinition, stateContent.Clone);

      // Turned on before the assignment so that the change handler selects the tab.
      myIsBindingEnabled = true;
      SelectedDocument.Value = stateTab;

      // A rename of the document path moves the stored states from the old path to the new one.
      snapshotPath.Change.Advise(lifetimeDefinition.Lifetime, x =>
      {
        if (x.HasOld && x.HasNew)
          myStateManager.MoveFile(x.Old, x.New);
      });
    }

    private void AddState(IDocumentHeader document, bool cloneCurrent)
    {
      if (document is not SnapshotStateTabVm documentTab)
        return;
      
      // The group prepares its next state before the tab for it is built; with cloneCurrent true,
      // Clone passes true and AddNew passes false.
      documentTab.StateGroup.PrepareNextState(cloneCurrent);
      var newTab = new SnapshotStateTabVm(
        this,
        documentTab.StateGroup,
        mySnapshotStates.Count,
        documentTab.Path,
        false);
      
      mySnapshotStates.Add(newTab);

      // Select is queued to run about 1 ms later, after the tab is added, and is dropped if the
      // component lifetime ends first.
      myThreading.QueueAt(myLifetime, "AddState", TimeSpan.FromMilliseconds(1), () => newTab.Select());
    }

    public void Clone(IDocumentHeader document) => AddState(document, true);

    /// <summary>
    /// Uses the first tab's state group; First throws when there are no tabs.
    /// </summary>
    public void AddNew() => AddState(mySnapshotStates.First(), false);

    public void Close(IDocumentHeader document)
    {
      // The last remaining tab is never closed this way.
      if (mySnapshotStates.Count > 1)
        CloseMultipleTabs([(SnapshotStateTabVm)document], (SnapshotStateTabVm)document);
    }

    public void CloseAllExcept(IDocumentHeader document) =>
      CloseMultipleTabs(mySnapshotStates.Where(x => x != document), (SnapshotStateTabVm)document);

    public void CloseAllToTheRight(IDocumentHeader document) => 
      CloseMultipleTabs(mySnapshotStates.Skip(mySnapshotStates.IndexOf(document) + 1), (SnapshotStateTabVm)document);

    public void CloseAllToTheLeft(IDocumentHeader document) => 
      CloseMultipleTabs(mySnapshotStates.Take(mySnapshotStates.IndexOf(document)), (SnapshotStateTabVm)document);

    private void CloseMultipleTabs(IEnumerable<SnapshotStateTabVm> snapshotTabs, SnapshotStateTabVm sender)
    {
      var snapshotTabsArray = snapshotTabs as SnapshotStateTabVm[] ?? snapshotTabs.ToArray();
      if (!snapshotTabsArray.Any())
        return;
      
      // The new selection is chosen before removal, and only when a selected tab is closing. For
      // tabs A B C D, closing B and C with sender B selects D, while closing C and D with sender C
      // finds no later survivor and selects B. If the sender itself survives, it is selected.
      if (snapshotTabsArray.Any(x => x.IsSelected.Value))
        if (snapshotTabsArray.Contains(sender))
          (mySnapshotStates
            .SkipWhile(x => x != sender)
            .Except(snapshotTabsArray)
            .FirstOrDefault() ?? mySnapshotStates.Except(snapshotTabsArray).LastOrDefault())?
          .Select();
        else
          sender.Select();

      foreach (var group in snapshotTabsArray.GroupBy(x => x.StateGroup))
      {
        // Within each state group, tabs are deleted from the highest StateIndex down.
        foreach (var documentHeader in group.OrderByDescending(x => x.StateIndex))
        {
          documentHeader.Delete();
          mySnapshotStates.Remove(documentHeader);
        }
      }
    }

    public void CloseAllSnapshots()
    {
      // Selection changes caused by the closing do not call Select, and the flag stays off until
      // ShowContent sets it again.
      myIsBindingEnabled = false;
      CloseSnapshots(mySnapshotStates.ToArray());
    }
    
    private void CloseSnapshots(IReadOnlyCollection<SnapshotStateTabVm> closedTabs)
    {
      // The migration warning is shown only when the selected tab is among those closed.
      if (closedTabs.Contains(SelectedDocument.Value))
        myLegacyAnnouncement.Value.Show(null);
        
      mySnapshotStates.RemoveAll(closedTabs);
        
      foreach (var snapshotVm in closedTabs.Where(x => x.Path.Value != null))
        snapshotVm.Dispose();
      
      // Paths are deduplicated so that each snapshot is closed once, even when it had several
      // tabs.
      var snapshotPaths = closedTabs.Select(x => x.Path.Value).Where(x => x != null).Distinct().ToArray();
      
      myStateManager.CloseSnapshots(snapshotPaths);
    }

    /// <summary>
    /// Registers this component as the document selector in the data context.
    /// </summary>
    public IEnumerable<IDataRule> GetDataRules() => DataRules
      .AddRule(DocumentSelectorConstants.DocumentSelector.Id, DocumentSelectorConstants.DocumentSelector, this);
  }
}
