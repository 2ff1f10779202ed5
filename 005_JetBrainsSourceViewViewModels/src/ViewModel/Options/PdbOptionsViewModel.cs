/*
 * Holds PDB settings for binding. The outer model carries the per-server option models, a writable
 * download-sources flag and a support-information command. Each per-server model carries a
 * caption, a selection flag, and either a fixed servers text or an editable URL with its error
 * text.
 */
using System.Collections.Generic;
using System.Windows.Input;
using JetBrains.Application.UI.UIAutomation;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Util;

namespace JetBrains.SourceView.ViewModels.ViewModel.Options
{
  public class PdbOptionsViewModel : AAutomation
  {
    public PdbOptionsViewModel(IEnumerable<PdbServerOptionsViewModel> pdbServerOptions, IWriteableDataNotifier<bool> downloadSources, ICommand showSupportInformation)
    {
      PdbServerOptions = pdbServerOptions;
      DownloadSources = downloadSources;
      ShowSupportInformation = showSupportInformation;
    }

    public IEnumerable<PdbServerOptionsViewModel> PdbServerOptions { get; }

    public IWriteableDataNotifier<bool> DownloadSources { get; }

    public ICommand ShowSupportInformation { get; }
  }

  public class PdbServerOptionsViewModel : AAutomation
  {
    /// <summary>
    /// Fixed-list form: a null or empty servers text is stored as null, so HasServersDetails is
    /// false. ServerUrl stays null, so HasServerUrl is false, and the error flag is a published
    /// constant false.
    /// </summary>
    public PdbServerOptionsViewModel(string caption, IWriteableDataNotifier<bool> isSelected, string servers = null)
    {
      Caption = caption;
      IsSelected = isSelected;
      ServersDetails = servers.IsNullOrEmpty() ? null : servers;
      ServerUrlHasError = DataProviders.False.Publish();
    }

    /// <summary>
    /// Editable-URL form: it chains with an empty string, so ServersDetails is null. The error flag
    /// is then replaced with one that is true whenever the error text is non-empty. For example, ""
    /// gives false and "bad url" gives true.
    /// </summary>
    public PdbServerOptionsViewModel(
      string caption,
      IWriteableDataNotifier<bool> isSelected,
      IWriteableDataNotifier<string> server,
      IDataProvider<string> error)
      : this(caption, isSelected, string.Empty)
    {
      ServerUrl = server;
      ServerUrlHasError = error.Transform(e => !e.IsNullOrEmpty()).Publish();
      ServerUrlError = error.Publish();
    }

    public string Caption { get; }

    public IWriteableDataNotifier<bool> IsSelected { get; }

    public bool HasServersDetails => !ServersDetails.IsNullOrEmpty();

    public  string ServersDetails { get; }

    public bool HasServerUrl => ServerUrl != null;

    public IWriteableDataNotifier<string> ServerUrl { get; }

    public IDataNotifier<string> ServerUrlError { get; }

    public IDataNotifier<bool> ServerUrlHasError { get; }
  }
}
