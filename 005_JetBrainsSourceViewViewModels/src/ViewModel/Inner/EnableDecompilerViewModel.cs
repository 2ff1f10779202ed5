using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;
using JetBrains.Common.Util;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Common.Util.ViewModel.Commands;
using JetBrains.SourceView.ViewModels.ViewModel.Interface;
using JetBrains.SourceView.ViewModels.ViewModel.Interface.Inner;
using JetBrains.SourceView.ViewModels.ViewModel.Interface.Parameters;

namespace JetBrains.SourceView.ViewModels.ViewModel.Inner
{
  internal class EnableDecompilerViewModel : IEnableDecompilerViewModel, IDecompilerParameters
  {
    private readonly Action myInvalidatePage;
    private readonly IDataController<bool> myAgreementAccepted;
    private readonly IDataNotifier<bool> myAgreementAcceptedNotifier;
    public event PropertyChangedEventHandler PropertyChanged;

    public EnableDecompilerViewModel(Action invalidatePage, ISourcePageUiActions uiActions)
    {
      myInvalidatePage = invalidatePage;
      myAgreementAccepted = DataProviders.Create(false);
      // Publish is called once here, so the explicit interface property returns the same notifier
      // instance on every read.
      myAgreementAcceptedNotifier = myAgreementAccepted.Publish();
      EnableDecompilerCommand = myAgreementAccepted.ToCommand(() => 
      {
        uiActions.TurnOnDecompiler();
        InvalidatePage();
      });
      ShowDecompilerAgreementCommand = new DelegateCommand(uiActions.ShowDecompilerLicence);
    }

    IDataNotifier<bool> IEnableDecompilerViewModel.AgreementAccepted
    {
      get { return myAgreementAcceptedNotifier; }
    }

    public IDataProvider<bool> AgreementAccepted
    {
      get { return myAgreementAccepted; }
    }

    public ICommandContainer EnableDecompilerCommand { get; }

    public ICommand ShowDecompilerAgreementCommand { get; }

    /// <summary>
    /// Forwards to the callback given at construction. The enable command also calls it.
    /// </summary>
    public void InvalidatePage()
    {
      myInvalidatePage();
    }
  }
}
