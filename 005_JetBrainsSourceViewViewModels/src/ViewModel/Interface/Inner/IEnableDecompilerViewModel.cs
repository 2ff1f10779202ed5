/*
 * Agreement-accepted flag, a command that shows the agreement, and a command container that
 * enables the feature.
 */
using System.Windows.Input;
using JetBrains.Common.Util;
using JetBrains.Common.Util.DataPipes;

namespace JetBrains.SourceView.ViewModels.ViewModel.Interface.Inner
{
    public interface IEnableDecompilerViewModel
    {
        IDataNotifier<bool> AgreementAccepted { get; }

        ICommand ShowDecompilerAgreementCommand { get; }

        ICommandContainer EnableDecompilerCommand { get; }
    }
}
