/*
 * Builds the editing pipeline and view model for source-server options. Build wraps three
 * folder-mapping-manager values in data controllers and derives editing controllers tied to shared
 * save and reset signals. It exposes those signals, a can-save flag and the view model. Each
 * server choice in the view model is bound to the same server-type controller, so selecting a
 * choice writes its type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Common.Util.ViewModel.Commands;
using JetBrains.Lifetimes;
using JetBrains.SourceView.SourceModel;
using JetBrains.SourceView.SourceModel.FolderMapping;
using JetBrains.SourceView.ViewModels.ViewModel;
using JetBrains.SourceView.ViewModels.ViewModel.Options;

namespace JetBrains.SourceView.ViewModels.Options
{
  public class PdbOptionsPipe
  {
    public IDataSignalController SaveSignal;
    public IDataSignalController ResetSignal;
    public IDataProvider<bool> IsValid;
    public object ViewModel;
    /// <summary>
    /// Caps the NT symbol path servers listed; GetOpionViewModels marks any overflow with "...".
    /// </summary>
    private const int MaxDisplayServers = 5;

    public static PdbOptionsPipe Build([NotNull] Lifetime lifetime, [NotNull] IFolderMappingManagerNotifyOnChange mappingManager, [NotNull] IExternalSourcesSupportInfo supportInfo)
    {
      var reset = DataProviders.CreateSignal();
      var save = DataProviders.CreateSignal();

      var options = BuildPdbOptions(lifetime, mappingManager);

      var downloadSourcesEditing = options.DownloadSources.CreateDataControllerForEditing(lifetime, save, reset);
      var serverTypeEditing = options.ServerType.CreateDataControllerForEditing(lifetime, save, reset);
      // The URL editor receives the editable server type and SourceServerUrlValidator, whose check
      // depends on that type, so a URL is judged only while Custom is chosen.
      var customUrlEditing = options.CustomSourceServerUrl.CreateDataControllerForEditing(lifetime, save, reset, serverTypeEditing.EditableValue, SourceServerUrlValidator);

      return new PdbOptionsPipe
      {
        IsValid = DataControllerEditorsEx.MergeChanges(new IDataProvider<ValueEditingState>[] { customUrlEditing.EditingState, downloadSourcesEditing.EditingState, serverTypeEditing.EditingState }).ToCanSave(),
        ResetSignal = reset,
        SaveSignal = save,
        ViewModel = BuildViewModel(customUrlEditing, mappingManager.NtSymbolPathSourceServers, serverTypeEditing.EditableValue, downloadSourcesEditing.EditableValue, supportInfo.Show)
      };
    }

    private static string SourceServerUrlValidator(string url, SourceSymbolServerType serverType)
    {
      if (serverType != SourceSymbolServerType.Custom)
        return null;

      if (string.IsNullOrEmpty(url))
        return "Please specify non-empty URL";

      try
      {
        _ = new Uri(url);
      }
      catch (UriFormatException)
      {
        return "Please specify correct URL";
      }

      return null;
    }

    private static PdbOptions BuildPdbOptions([NotNull] Lifetime lifetime, [NotNull] IFolderMappingManagerNotifyOnChange mappingManager)
    {
      return new PdbOptions
      {
        CustomSourceServerUrl = mappingManager.CustomSourceServer.ToDataController(lifetime),
        DownloadSources = mappingManager.DownloadSources.ToDataController(lifetime),
        ServerType = mappingManager.SelectedProvider.ToDataController(lifetime)
      };
    }

    private static IWriteableDataNotifier<bool> CreateIsSelected<T>(IDataController<T> controller, T value)
    {
      return CreateIsSelected(controller, value, t => EqualityComparer<T>.Default.Equals(t, value));
    }

    /// <summary>
    /// Reads isSelected over the controller's value. Writing true stores value into the controller,
    /// and writing false is ignored, so a choice is cleared only by selecting another.
    /// </summary>
    private static IWriteableDataNotifier<bool> CreateIsSelected<T>(IDataController<T> controller, T value, Func<T, bool> isSelected)
    {
      return controller.Transform(isSelected).PublishWriteable(t =>
      {
        if (t)
        {
          controller.Value = value;
        }
      });
    }

    [NotNull]
    private static PdbServerOptionsViewModel CreateNoServer(IDataController<SourceSymbolServerType> type)
    {
      return new PdbServerOptionsViewModel("Don't use symbol server", CreateIsSelected(type, SourceSymbolServerType.None, IsNoServerSelected), null);
    }

    /// <summary>
    /// Any type other than Official or Custom, None included, counts as the no-server choice, so at
    /// most one choice reads true.
    /// </summary>
    private static bool IsNoServerSelected(SourceSymbolServerType type)
    {
      return !object.Equals(type, SourceSymbolServerType.Official) && !object.Equals(type, SourceSymbolServerType.Custom);
    }

    [NotNull]
    private static PdbServerOptionsViewModel CreateNtSymbolPathServer(IDataController<SourceSymbolServerType> type, string ntSymbolPathServers)
    {
      return new PdbServerOptionsViewModel("Server(s) defined in __NT__SYMBOL__PATH", CreateIsSelected(type, SourceSymbolServerType.Official), ntSymbolPathServers);
    }

    private static PdbServerOptionsViewModel CreateCustomServer(IDataController<SourceSymbolServerType> type, IDataController<string> customSourceServer, IDataProvider<string> errorProvider)
    {
      return new PdbServerOptionsViewModel("Custom source server", CreateIsSelected(type, SourceSymbolServerType.Custom), customSourceServer.PublishWriteable(), errorProvider);
    }

    private static IEnumerable<PdbServerOptionsViewModel> GetOpionViewModels(ValueEditor<string, string> customSourceServer, IEnumerable<string> ntSymbolPathSourceServers, IDataController<SourceSymbolServerType> type)
    {
      // Takes one item past the limit only to detect overflow. Example with 7 servers: 6 are
      // taken, the 6th is dropped and the 5th becomes "...", giving four names and "..." joined by
      // newlines. With no servers, the NT choice is left out.
      var servers = ntSymbolPathSourceServers.Take(MaxDisplayServers + 1).ToList();
      if (servers.Count > 0)
      {
        if (servers.Count > MaxDisplayServers)
        {
          servers.RemoveAt(servers.Count - 1);
          servers[servers.Count - 1] = "...";
        }
        yield return CreateNtSymbolPathServer(type, string.Join("\n", servers));
      }

      // The custom choice shows the error text carried in the URL editor's editing state.
      yield return CreateCustomServer(type, customSourceServer.EditableValue, customSourceServer.EditingState.Transform(v => v.Error));

      yield return CreateNoServer(type);
    }

    /// <summary>
    /// GetOpionViewModels is an iterator, so the server names are read when the view model
    /// enumerates the options, not during this call.
    /// </summary>
    public static PdbOptionsViewModel BuildViewModel(ValueEditor<string, string> customSourceServer, IEnumerable<string> ntSymbolPathSourceServers, IDataController<SourceSymbolServerType> type, IDataController<bool> downloadSources, Action showSupportInformation)
    {
      return new PdbOptionsViewModel(GetOpionViewModels(customSourceServer, ntSymbolPathSourceServers, type), downloadSources.PublishWriteable(), new DelegateCommand(showSupportInformation));
    }

    /// <summary>
    /// Groups the controllers for the mapping manager's selected provider, custom source server URL
    /// and download-sources setting.
    /// </summary>
    public struct PdbOptions
    {
      public IDataController<SourceSymbolServerType> ServerType;
      public IDataController<string> CustomSourceServerUrl;
      public IDataController<bool> DownloadSources;
    }
  }
}
