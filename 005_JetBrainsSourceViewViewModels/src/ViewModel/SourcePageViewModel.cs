/*
 * Drives the source viewer from the current source page. Setting SourcePage pushes a value into a
 * data controller, and the warning hint, the navigation flag, the optional candidate-file chooser
 * and the header view model all derive from it. A lifetime-bound subscription combines the page,
 * the IL toggle gated by navigation and the manually chosen source. On each change it updates
 * FileName and, when the source is ready, asks the viewer control to show the text. Line and
 * Column read the editor caret and fall back to -1.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using JetBrains.Annotations;
using JetBrains.Common.Util;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Common.Util.ViewModel;
using JetBrains.Common.Util.ViewModel.Commands;
using JetBrains.Lifetimes;
using JetBrains.Util;
using JetBrains.SourceView.SourceModel;
using JetBrains.SourceView.SourceModel.SourceViewManager;
using JetBrains.SourceView.SourceServices.Interface;
using JetBrains.SourceView.ViewModels.ViewModel.Interface;
using JetBrains.SourceView.ViewModels.ViewModel.Inner;
using JetBrains.Util.Logging;

namespace JetBrains.SourceView.ViewModels.ViewModel
{
  public class SourcePageViewModel : ISourcePageViewModel, IFunctionFilenameProvider
  {
    private const string SourceViewHint_PdbIsNotOriginal =
      "PDB file do not match to the snapshot: collisions are possible";

    private const string SourceViewHint_Pdb2SourceFileTimeMismatch =
      "Source file was created later than PDB file: collisions are possible";

    private const string SourceViewHint_SnapshotTimeUnknown =
      "Snapshot creation time is unknown: collisions are possible";

    private const string SourceViewHint_Snapshot2SourceFileTimeMismatch =
      "Source file was created later than snapshot file: collisions are possible";

    private const string SourceViewHint_SourceCodeIsBinary =
      "Source file is broken or corrupted";

    private const string SourceViewHint_SourceAndSnapshotMismatch =
      "Snapshot information does not match the information in PDB file";

    private const string SourceViewHint_ExtractInjectInfoProblem =
      "Problem in extracting data from the snapshot";

    private const string SourceViewHint_ChecksumsMismatch =
      "Source file checksum mismatches PDB file: collisions are possible";

    /// <summary>
    /// Starts null. Every value derived from it uses TransformSafe with an explicit fallback of
    /// null, false or no chooser.
    /// </summary>
    private readonly IDataController<IShowSourcePage> mySourcePage = DataProviders.Create((IShowSourcePage)null);

    public SourcePageViewModel(Lifetime lifetime, 
      ISourceViewerControl sourceView,
      IDataController<bool> showIlCode,
      ICommandContainer openInVisualStudioCommand,
      Action<FileSystemPath, FileSystemPath> addSubstitution)
    {
      SourceView = sourceView;

      // Maps the page's suspicious status to hint text; OK gives null, meaning no warning.
      WarningHint = mySourcePage.TransformSafe(s => GetStatusRepresentation(s.Source.SuspiciousStatus), null).Publish();

      // Navigation is possible only when the page has at least one method instruction. IL display
      // also needs showIlCode, so zero instructions keep IL off even when the toggle is on.
      var canNavigateToThePage = mySourcePage.TransformSafe(p => p.MethodInstructions.Count > 0, false);
      var showIlWhenApplicable = canNavigateToThePage.And(showIlCode);

      // Only candidate pages get a chooser. Picking a candidate registers a substitution from its
      // original file name to its local one.
      var sourceCodeFileChooser = mySourcePage.TransformSafe(p =>
      {
        var sourceGroupPage = p as IShowPdbCandidatesSourcePage;

        if (sourceGroupPage == null)
          return null;

        return new SourceCandidatesViewModel(lifetime, sourceGroupPage.AllSources, selectedSourceCode =>
        {
          addSubstitution(selectedSourceCode.OriginalFileName, selectedSourceCode.LocalFileName);
        });
      }, default(SourceCandidatesViewModel));

      TitleViewModel = new SourceHeaderViewModel(
        canNavigateToThePage,
        showIlCode,
        openInVisualStudioCommand,
        sourceCodeFileChooser);

      // The tuple lets one callback run whenever the page, the effective IL flag or the manual
      // selection changes.
      mySourcePage
        .Combine(showIlWhenApplicable, sourceCodeFileChooser.SelectSafe(cs => cs.SourceCodeProvider),
          (sourcePage, showIl, selectedManuallySource) => (sourcePage, showIl, selectedManuallySource))
        .Subscribe(lifetime, tuple =>
        {
          var (sourcePage, showIl, selectedManuallySource) = tuple;
          // A manually chosen source takes priority over the page's own file name. A page without
          // a source file name, and no selection, gives null.
          FileName = selectedManuallySource?.LocalFileName ?? (sourcePage as IHasSourceFilePage)?.SourceFileName;

          // A page whose source is not ready still updates FileName but leaves the viewer content
          // unchanged.
          if (sourcePage != null && sourcePage.Source.ReadyToDisplaySource)
          {
            sourceView.ShowText(selectedManuallySource ?? sourcePage.Source, sourcePage.MethodInstructions, sourcePage.FuncSig, showIl);
          }
        });
    }

    public IShowSourcePage SourcePage
    {
      get { return mySourcePage.Value; }
      set { mySourcePage.Value = value; }
    }

    /// <summary>
    /// Translates each status to a fixed hint; an unlisted value throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private static string GetStatusRepresentation(SourceSuspiciousStatus status)
    {
      switch (status)
      {
        case SourceSuspiciousStatus.SourceIsSuspicious_OriginalPdbIsNotActual:
          return SourceViewHint_PdbIsNotOriginal;

        case SourceSuspiciousStatus.SourceIsSuspicious_Pdb2SourceFileTimeMismatch:
          return SourceViewHint_Pdb2SourceFileTimeMismatch;

        case SourceSuspiciousStatus.SourceIsSuspicious_SnapshotTimeUnknown:
          return SourceViewHint_SnapshotTimeUnknown;

        case SourceSuspiciousStatus.SourceIsSuspicious_Snapshot2SourceFileTimeMismatch:
          return SourceViewHint_Snapshot2SourceFileTimeMismatch;

        case SourceSuspiciousStatus.SourceCodeIsBinary:
          return SourceViewHint_SourceCodeIsBinary;

        case SourceSuspiciousStatus.SnapshotAndSourceIsMismatch:
          return SourceViewHint_SourceAndSnapshotMismatch;

        case SourceSuspiciousStatus.ExtractInjectInfoProblem:
          return SourceViewHint_ExtractInjectInfoProblem;

        case SourceSuspiciousStatus.ChecksumsMismatch:
          return SourceViewHint_ChecksumsMismatch;

        case SourceSuspiciousStatus.OK:
          return null;

        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    [UsedImplicitly]
    public void Init()
    {
    }

    public IDataNotifier<string> WarningHint { get;}

    public event PropertyChangedEventHandler PropertyChanged;

    public object TitleViewModel { get; }

    public FileSystemPath FileName { get; private set; }

    public ISourceViewerControl SourceView { get; }

    /// <summary>
    /// Gives -1 when no viewer control is set or it reports no line.
    /// </summary>
    public int Line
    {
      get { return SourceView?.EditorLine ?? -1; }
    }

    public int Column
    {
      get { return SourceView?.EditorCharacter ?? -1; }
    }
  }
}
