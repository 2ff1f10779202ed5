/*
 * Header for a source page: an IL code toggle, a command to open in Visual Studio, and candidate
 * sources.
 */
using System;
using JetBrains.Common.Util;
using JetBrains.Common.Util.DataPipes;

namespace JetBrains.SourceView.ViewModels.ViewModel.Interface.Inner
{
    public interface ISourceHeaderViewModel
    {
        Type ActionId { get; }

        /// <summary>
        /// Writeable, unlike IlCodeIsAvailable, which can only be read.
        /// </summary>
        IWriteableDataNotifier<bool> ShowIlCode { get; }
        IDataNotifier<bool> IlCodeIsAvailable { get; }

        ICommandContainer OpenInVisualStudioCommand { get; }
        bool IsOpenInVisualStudioAvailable { get; }
        IDataNotifier<ISourceCandidatesViewModel> Candidates { get; }
    }
}
