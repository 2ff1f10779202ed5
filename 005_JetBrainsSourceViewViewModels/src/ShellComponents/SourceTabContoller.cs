/*
 * Adapts the shell's tab manager to the source code controller's view interfaces. Adding and
 * selecting tabs forward straight to the tab manager, and changes to its current page are
 * re-raised as ActivePageChanged. ResetTabs, SetShowIlState and SetOpenInVsButtonState do nothing,
 * and ShowIl reads myShowIl, which nothing here assigns.
 */
using System;
using JetBrains.Annotations;
using JetBrains.Application;
using JetBrains.Application.Parts;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;
using JetBrains.SourceView.SourceCodeManager;
using JetBrains.SourceView.SourceModel;
using JetBrains.SourceView.SourceModel.SourceViewManager;
using JetBrains.Util;

namespace JetBrains.SourceView.ViewModels.ShellComponents
{
  [ShellComponent(Instantiation.ContainerAsyncAnyThreadSafe)]
  internal class SourceTabContoller : ISourceOperationsView, ISourceTabView
  {
    private readonly ISourceViewTabManager myTabManager;
    private bool myShowIl;

    public SourceTabContoller([NotNull] Lifetime lifetime, [NotNull] ISourceViewTabManager tabManager)
    {
      if (tabManager == null) throw new ArgumentNullException("tabManager");

      myTabManager = tabManager;
      // The subscription lasts as long as the lifetime. A change with no new value is reported as
      // a null page, and the null check on the event skips raising it when there are no
      // subscribers.
      myTabManager.CurrentSourcePage.Change.Advise(lifetime, t =>
      {
        if (ActivePageChanged != null)
          ActivePageChanged(t.HasNew ? t.New : null);
      });
    }

    public void ResetTabs()
    {
    }

    public void AddTab(Lifetime lifetime, ISourcePage page)
    {
      myTabManager.AddPage(lifetime, page);
    }

    public void SelectTab(ISourcePage selectedPage)
    {
      myTabManager.SelectPage(selectedPage);
    }

    public event Action<ISourcePage> ActivePageChanged;

    public event Action OpenInVsButtonClick;

    public event Action ShowIlChanged;

    public bool ShowIl
    {
      get { return myShowIl; }
    }

    public void SetShowIlState(bool enabled)
    {
    }

    public void SetOpenInVsButtonState(bool enabled)
    {
    }
  }
}
