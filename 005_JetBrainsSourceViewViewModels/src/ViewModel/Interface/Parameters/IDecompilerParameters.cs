/*
 * Page inputs: a read-only agreement provider and a page invalidation method.
 */
using JetBrains.Common.Util.DataPipes;

namespace JetBrains.SourceView.ViewModels.ViewModel.Interface.Parameters
{
    public interface IDecompilerParameters
    {
        IDataProvider<bool> AgreementAccepted { get; }

        void InvalidatePage();
    }
}
