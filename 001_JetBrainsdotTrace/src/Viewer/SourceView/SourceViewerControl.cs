/*
 * Fills a read-only, non-wrapping text box from the source view data provider and reports the
 * caret position as a 1-based line and column.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JetBrains.DataFlow;
using JetBrains.Lifetimes;
using JetBrains.SourceView.SourceServices.Interface;
using JetBrains.SourceView.SourceServices.Interface.TextEditor;
using JetBrains.SourceView.ViewModels;
using JetBrains.SourceView.ViewModels.Data;

namespace JetBrains.dotTrace.Viewer.SourceView
{
  /// <summary>
  /// A read-only text box with the source as the source view data lays it out (the IL below its
  /// lines when asked); the caret goes to the function's first line.
  /// </summary>
  public sealed class SourceViewerControl : ISourceViewerControl
  {
    private readonly TextBox myTextBox = new TextBox {Multiline = true, ReadOnly = true, WordWrap = false, ScrollBars = ScrollBars.Both};
    private readonly SourceViewDataProvider myDataProvider;

    public SourceViewerControl(Lifetime lifetime, ISourceService sourceService)
    {
      // The provider lives as long as the lifetime it is given.
      myDataProvider = new SourceViewDataProvider(lifetime, sourceService);
    }

    public bool HighlightStatements { get; set; }

    public void ShowText(ISourceCodeFile state, IList<IMethodIlInstruction> methodInstructions, FunctionSignatureInfo funcSig, bool showIlCode)
    {
      var data = myDataProvider.GetSourceViewData(state, methodInstructions, funcSig, showIlCode);
      myTextBox.Text = data.SourceCode;
      // SelectedFunctionLineStart is 1-based, so a line of 3 puts the caret at the first character
      // of text box line index 2. A missing or out-of-range line leaves the caret unmoved.
      if (data.SelectedFunctionLineStart is int line && line > 0 && line <= myTextBox.Lines.Length)
        myTextBox.SelectionStart = myTextBox.GetFirstCharIndexFromLine(line - 1);
    }

    public object Control => myTextBox;

    public event EventHandler<EventArgs<LayoutProcessCodeWarning>> DisplayWarningCallback;

    public int EditorLine => myTextBox.GetLineFromCharIndex(myTextBox.SelectionStart) + 1;

    public int EditorCharacter => myTextBox.SelectionStart - myTextBox.GetFirstCharIndexOfCurrentLine() + 1;

    public void Dispose() => myTextBox.Dispose();
  }
}
