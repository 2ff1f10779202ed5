/*
 * Candidate source files: found-files text, candidate items, the selected candidate and an
 * add-substitution command container.
 */
using System.Collections.Generic;
using JetBrains.Common.Util;
using JetBrains.Common.Util.DataPipes;
using JetBrains.SourceView.ViewModels.ViewModel.Inner;

namespace JetBrains.SourceView.ViewModels.ViewModel.Interface.Inner
{
    public interface ISourceCandidatesViewModel
    {
        string FoundFilesText { get; }


        /// <summary>
        /// Items are the concrete SourceCandidateViewModel type, not an interface.
        /// </summary>
        IEnumerable<SourceCandidateViewModel> Items { get; }

        /// <summary>
        /// Writeable notifier, so the selection can be set as well as read.
        /// </summary>
        IWriteableDataNotifier<SourceCandidateViewModel> Selected { get; }

        ICommandContainer AddSubstitution { get; }
    }
}
