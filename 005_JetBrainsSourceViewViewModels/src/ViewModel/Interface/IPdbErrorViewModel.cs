/*
 * Page view model for a PDB error: title and content, flags for whether debug info exists and can
 * be downloaded, descriptions, and commands to browse for or download a PDB.
 */
using System.Windows.Input;
using JetBrains.SourceView.ViewModels.ViewModel.Interface.Core;

namespace JetBrains.SourceView.ViewModels.ViewModel.Interface
{
  public interface IPdbErrorViewModel : IPageViewModelBase
  {
    string Title { get; }
    string Content { get; }
    bool CanBeDownloaded { get;  }
    bool HasDebugInfo { get; }
    string LocalDescription { get; }
    string DownloadDescription { get; }
    ICommand BrowsePdbCommand { get; }
    ICommand DownloadPdbCommand { get; }
  }
}
