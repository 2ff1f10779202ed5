using System;
using JetBrains.Lifetimes;
using JetBrains.SourceView.SourceModel.SourceViewManager;

namespace JetBrains.SourceView.SourceCodeManager
{
  /// <summary>
  /// The tabs the source controller fills, one a page.
  /// </summary>
  public interface ISourceTabView
  {
    void ResetTabs();
    void AddTab(Lifetime lifetime, ISourcePage page);
    void SelectTab(ISourcePage selectedPage);
    event Action<ISourcePage> ActivePageChanged;
  }

  /// <summary>
  /// The IL switch and the open-in-IDE button beside the tabs.
  /// </summary>
  public interface ISourceOperationsView
  {
  }
}
