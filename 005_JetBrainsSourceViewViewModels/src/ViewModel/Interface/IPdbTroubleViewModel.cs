/*
 * Page view model that lists untyped items under a title and content text.
 */
using System.Collections.Generic;
using JetBrains.SourceView.ViewModels.ViewModel.Interface.Core;

namespace JetBrains.SourceView.ViewModels.ViewModel.Interface
{
  public interface IPdbTroubleViewModel : IPageViewModelBase
  {
    string Title { get; }
    string Content { get; }
    IEnumerable<object> Items { get; }
  }
}
