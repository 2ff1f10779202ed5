/*
 * Lets the user pick one of several candidate source files and add it as a substitution. Each
 * source becomes a list item shown by its local full path. The first item is selected initially.
 * The selected item drives SourceCodeProvider, which in turn drives the add command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.Application.UI.Resources;
using JetBrains.Common.Util;
using JetBrains.Common.Util.DataPipes;
using JetBrains.SourceView.SourceServices.Interface;
using JetBrains.SourceView.ViewModels.Resources;
using JetBrains.SourceView.ViewModels.ViewModel.Interface.Inner;
using JetBrains.Lifetimes;

namespace JetBrains.SourceView.ViewModels.ViewModel.Inner
{
  public class SourceCandidatesViewModel : ISourceCandidatesViewModel, INotifyPropertyChanged
  {
    public SourceCandidatesViewModel(
      Lifetime lifetime,
      IReadOnlyList<ISourceCodeFile> allSources,
      Action<ISourceCodeFile> addSubstitution)
    {
      var itemsList = allSources.Select(p => new SourceCandidateViewModel(p, p.LocalFileName.FullPath)).ToList();
      // Requires at least one source, because the first item becomes the initial selection.
      var selectedFile = DataProviders.Create<SourceCandidateViewModel>(itemsList[0]);

      // The exposed source file follows the selection, mapped from the item to its SourceCode,
      // with null given as the best value.
      SourceCodeProvider = selectedFile.TransformSafe(
        vm => vm.SourceCode,
        best: null);

      Items = itemsList;
      Selected = selectedFile.PublishWriteable();
      // The command calls addSubstitution with the source file currently provided, so it always
      // acts on the current selection.
      AddSubstitution = SourceCodeProvider.ToCommand(addSubstitution);
      // Counts every source passed in; three files fill the panel text's placeholder with 3.
      FoundFilesText = string.Format(Strings.CandidatesFound_PanelText, allSources.Count);
    }

    public string FoundFilesText { get; }
    public IDataProvider<ISourceCodeFile> SourceCodeProvider { get; }
    public IEnumerable<SourceCandidateViewModel> Items { get; }
    public IWriteableDataNotifier<SourceCandidateViewModel> Selected { get; }

    public ICommandContainer AddSubstitution { get; }

    public event PropertyChangedEventHandler PropertyChanged;
  }
}
