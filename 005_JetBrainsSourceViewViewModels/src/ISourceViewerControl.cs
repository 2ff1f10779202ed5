/*
 * Contract for a disposable source viewer. ShowText renders a file for a function signature and
 * can interleave IL. The control reports the editor line and character, and raises layout
 * warnings.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using JetBrains.DataFlow;
using JetBrains.SourceView.SourceServices.Interface;
using JetBrains.SourceView.SourceServices.Interface.TextEditor;


namespace JetBrains.SourceView.ViewModels
{
  public interface ISourceViewerControl : IDisposable
  {
    [UsedImplicitly] bool HighlightStatements { get; set; }

    /// <summary>
    /// The arguments match those of SourceViewDataProvider.GetSourceViewData.
    /// </summary>
    void ShowText(ISourceCodeFile state, IList<IMethodIlInstruction> methodInstructions,
      FunctionSignatureInfo funcSig, bool showIlCode);
    
    object Control { get; }
    event EventHandler<EventArgs<LayoutProcessCodeWarning>> DisplayWarningCallback;
    int EditorLine { get; }
    int EditorCharacter { get; }
  }
}
