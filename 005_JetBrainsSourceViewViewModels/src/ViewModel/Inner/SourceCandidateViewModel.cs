/*
 * Immutable list item pairing one candidate source file with its display text; PropertyChanged is
 * declared but nothing here raises it.
 */
using System.ComponentModel;
using JetBrains.SourceView.SourceServices.Interface;

namespace JetBrains.SourceView.ViewModels.ViewModel.Inner
{
  public class SourceCandidateViewModel : INotifyPropertyChanged
  {
    public SourceCandidateViewModel(ISourceCodeFile sourceCode, string presentation)
    {
      SourceCode = sourceCode;
      Presentation = presentation;
    }

    public ISourceCodeFile SourceCode { get; }
    public string Presentation { get; }

    public event PropertyChangedEventHandler PropertyChanged;
  }
}
