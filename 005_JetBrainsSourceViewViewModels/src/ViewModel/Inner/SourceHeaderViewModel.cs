/*
 * Header of a source page. It republishes the data pipes for IL code availability, the IL toggle
 * and the source candidates as notifiers the view can bind to. It also carries the
 * open-in-Visual-Studio command and the type of its action handler.
 */
using System;
using System.ComponentModel;
using JetBrains.Common.Util;
using JetBrains.Common.Util.DataPipes;
using JetBrains.SourceView.ViewModels.Actions;
using JetBrains.SourceView.ViewModels.ViewModel.Interface.Inner;
using JetBrains.Util;

namespace JetBrains.SourceView.ViewModels.ViewModel.Inner
{
  internal class SourceHeaderViewModel : ISourceHeaderViewModel, INotifyPropertyChanged
  {
    public SourceHeaderViewModel(IDataProvider<bool> ilCodeIsAvailable, IDataController<bool> showIlCode,
      ICommandContainer openInVisualStudioCommand, IDataProvider<ISourceCandidatesViewModel> candidates)
    {
      IlCodeIsAvailable = ilCodeIsAvailable.Publish();
      ShowIlCode = showIlCode.PublishWriteable();
      OpenInVisualStudioCommand = openInVisualStudioCommand;
      Candidates = candidates.Publish();
      // Depends only on the OS; whether an instance holds the file is left to the command passed
      // in.
      IsOpenInVisualStudioAvailable = PlatformUtil.IsRunningUnderWindows;
    }

    public Type ActionId
    {
      // Returns the handler type itself, not an instance of it.
      get { return typeof(OpenFileInVisualStudioActionHandler); }
    }

    public IWriteableDataNotifier<bool> ShowIlCode { get; }
    public IDataNotifier<bool> IlCodeIsAvailable { get; }
    public ICommandContainer OpenInVisualStudioCommand { get; }
    public bool IsOpenInVisualStudioAvailable { get; }
    public IDataNotifier<ISourceCandidatesViewModel> Candidates { get; }

    public event PropertyChangedEventHandler PropertyChanged;
  }
}
