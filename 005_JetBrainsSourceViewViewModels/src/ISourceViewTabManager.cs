/*
 * Tracks source pages shown as tabs. Pages are added for a lifetime and selected explicitly. The
 * current page is exposed as a property, alongside the tab strip view model and a provider for the
 * selected method.
 */
using JetBrains.Annotations;
using JetBrains.Application.UI.Controls.GeneratedIcons;
using JetBrains.Application.UI.Controls.TabStripView;
using JetBrains.Application.UI.PopupLayout;
using JetBrains.Application.UI.PopupMenu;
using JetBrains.Application.UI.PopupMenu.Impl;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;
using JetBrains.SourceView.SourceModel;
using JetBrains.SourceView.SourceModel.SourceViewManager;
using JetBrains.SourceView.SourceServices.Interface;
using JetBrains.SourceView.SourceServices.Interface.TextEditor;
using JetBrains.Util;

namespace JetBrains.SourceView.ViewModels
{
  public interface ISourceViewTabManager
  {
    /// <summary>
    /// Holds the page currently shown, so subscribers can react when it changes.
    /// </summary>
    IProperty<ISourcePage> CurrentSourcePage { get; }

    void AddPage(Lifetime lifetime, ISourcePage sourcePage);
    void SelectPage(ISourcePage sourcePage);

    IFunctionFilenameProvider SelectedMethodInfo { get; }

    TabStripViewModel TabStripVm { get; }
  }
}
