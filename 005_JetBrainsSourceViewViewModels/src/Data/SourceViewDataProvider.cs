using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using JetBrains.Lifetimes;
using JetBrains.SourceView.SourceServices.Interface;
using JetBrains.SourceView.SourceServices.Interface.TextEditor;
using JetBrains.Util;
using JetBrains.SourceView.SourceModel;
using JetBrains.Common.Util.Snapshot.Data;
using IHighlightedRange = JetBrains.SourceView.SourceServices.Interface.TextEditor.HighlightedRange;

namespace JetBrains.SourceView.ViewModels.Data
{
  /// <summary>
  /// Builds the text, style ranges and per-line timing shown by the source viewer for one source
  /// file and the selected method.
  /// </summary>
  public class SourceViewDataProvider
  {
    private readonly Lifetime myLifetime;
    private readonly ISourceService mySourceService;
    
    public SourceViewDataProvider(Lifetime lifetime, [NotNull] ISourceService sourceService)
    {
      myLifetime = lifetime;
      // The lifetime is kept and passed to every layout analysis this provider starts.
      mySourceService = sourceService ?? throw new ArgumentNullException(nameof(sourceService));
    }

    
    // Retrieve source view data for a source code file. 
    public SourceViewData GetSourceViewData([NotNull] ISourceCodeFile sourceCodeFile, [NotNull] IList<IMethodIlInstruction> methodIlInstructions,
      [NotNull] FunctionSignatureInfo selectedMethod, bool showIl)
    {
      if (sourceCodeFile == null)
        throw new ArgumentNullException(nameof(sourceCodeFile));
      if (methodIlInstructions == null)
        throw new ArgumentNullException(nameof(methodIlInstructions));
      if (selectedMethod == null)
        throw new ArgumentNullException(nameof(selectedMethod));

      // Get a dictionary of line to (offset, length) mappings. 
      var lineOffsets = GetAllLineOffsets(sourceCodeFile.SourceCode).ToDictionary(e => e.Item1,
                                                                            e => new TextRange(e.Item2, e.Item3)); 

      // Get all the ranges from the code file that we care about (ie. have stuff to display for). 
      var fileRanges = sourceCodeFile.FileRanges.Where(e => e.Range.IsValid).Select(sourceCodeRange => ConvertRange(sourceCodeRange.Range, lineOffsets)).ToArray();

      // Process the data.
      FileSystemPath path;
      // The local copy is analyzed when it exists. Otherwise only the original path is passed, and
      // the file-exists flag tells the service that.
      if (sourceCodeFile.FileExist)
        path = sourceCodeFile.LocalFileName;
      else
        path = sourceCodeFile.OriginalFileName;

      ISourceLayout layout = mySourceService.AnalyzeFile(myLifetime, path, sourceCodeFile.FileExist, sourceCodeFile.SourceCode);
      var selectedMethodInfo = layout.GetLayoutMethodInfo(myLifetime, selectedMethod, fileRanges);
      return PrepareData(sourceCodeFile.SourceCode, lineOffsets, 
        layout.Ranges, sourceCodeFile.FileRanges, methodIlInstructions, selectedMethodInfo, showIl);
    }
    
    
    
    
    static SourceViewData PrepareData([NotNull]string sourceText, Dictionary<int, TextRange> lineOffsets,
                                     [NotNull] IEnumerable<IHighlightedRange> sourceLayoutRanges, [NotNull] IEnumerable<IMeasureRange> sourceFileRanges, 
                                     [NotNull] IList<IMethodIlInstruction> methodInstructions, [NotNull] ILayoutMethodInfo selectedMethodInfo,
                                     bool showIl)
    {
      if (StringUtil.IsNullOrEmpty(sourceText))
        throw new ArgumentNullException(nameof(sourceText));
      if (sourceLayoutRanges == null)
        throw new ArgumentNullException(nameof(sourceLayoutRanges));
      if (sourceFileRanges == null)
        throw new ArgumentNullException(nameof(sourceFileRanges));
      if (methodInstructions == null)
        throw new ArgumentNullException(nameof(methodInstructions));
      if (selectedMethodInfo == null)
        throw new ArgumentNullException(nameof(selectedMethodInfo));
      
      // Materialized once because it is read twice: to build the instructions and to compute the
      // integral timings.
      var fileRanges = sourceFileRanges.ToList(); 
      
      // List of pairs of Ranges and CSS class to apply to the contents of the range (when outputting source view).
      var rangeStyles = new List<StyledRange>();
      
      // Source code to be presented.
      var sourceCodeBuilder = new StringBuilder(sourceText);
      
      // Source code lines.
      var lines = new List<LineInfo>(Enumerable.Range(1, lineOffsets.Keys.Max()).Select(line => new LineInfo(line, 0, 0))); 

      // Source layout:
      rangeStyles.AddRange(sourceLayoutRanges.Select(range => new StyledRange(range.Range, range.Type))); 
      
      // Identify function definition start and add it as a style.
      int? functionLineStart = null;
      // A negative start offset means no start was found. The start line then falls back to the
      // first instruction's line.
      if (selectedMethodInfo.MethodStartOffset >= 0)
        functionLineStart = lineOffsets.Where(e => e.Value.Contains(selectedMethodInfo.MethodStartOffset)).Select(e => (int?)e.Key)
                          .FirstOrDefault();
      rangeStyles.AddRange(selectedMethodInfo.Ranges.Select(range => new StyledRange(range.Range, RangeType.SelectedMethod))); 
      
      
      // Match up IL and source instructions, and shuffle the data around.
      bool hasInjectInfo = false; 
      var instructions = MeasureInstructions.ConstructMeasureInstructions(fileRanges, methodInstructions, out hasInjectInfo);
      // The end of the text, after a line break, is the insert point below the last line.
      if (instructions.Any(i => i.Range.StartLine == lines.Count) && !sourceText.EndsWith("\n") && !sourceText.EndsWith("\r")) sourceCodeBuilder.Append(Environment.NewLine);
      lineOffsets[lines.Count + 1] = new TextRange(sourceCodeBuilder.Length, sourceCodeBuilder.Length);
      // Insertions go from the bottom of the file upward. Every insertion position is taken from
      // the original line offsets, so text added lower down never shifts a position that is still
      // to be used.
      foreach (var instruction in instructions.OrderByDescending(instruction => instruction.Range.StartLine)
                                              .ThenByDescending(instruction => instruction.Range.StartColumn))
      {
        // Instructions whose lines lie past the last tracked line are skipped instead of raising
        // an index error.
        if (instruction.Range.StartLine > lines.Count ||
            instruction.Range.EndLine > lines.Count)
          continue;

        int lineOffset = instruction.Range.StartLine; // offset the line as we extend lines... 
        // This is the start of the line after the instruction's line, so the copy and the IL are
        // inserted below the measured line. For example, with lines "ab\r\ncd", line 1 inserts at
        // offset 4.
        int insertPos = lineOffsets[lineOffset+1].StartOffset; 
          // 'transposed' insertion position due to extensions of source to below present lines. 
        
        var insertionRanges = new List<StyledRange>(); 
        var insertionAmount = 0; // length of new instructions we add to source view... 
        
        // Multi-line.
        if (instruction.IsMultiRangeLine)
        {
          // Insert a duplicate of the entire source code line under the current line
          // so that we can accommodate multiple measured segments. 
          var offsets = lineOffsets[lineOffset];

          // Insert line copy.
          string textToInsert = sourceText.Substring(offsets.StartOffset, offsets.EndOffset - offsets.StartOffset)+Environment.NewLine;
          // The copied line holds just this instruction's segment, so several measured ranges on
          // one line each get their own row.
          sourceCodeBuilder.Insert(insertPos, textToInsert);

          // Insert 'empty' line info attached to measured line.
          lines.Insert(lineOffset++, new LineInfo(-1, 0,0));
        
          // Columns are 1-based, hence the -1. Column 3 on a copy at offset 10 starts at offset
          // 12.
          insertionRanges.Add(new StyledRange(new TextRange(insertPos, insertPos + textToInsert.Length - Environment.NewLine.Length),
                                              RangeType.MultiMeasuredLine));
          
          // Insert styled segments. 
          insertionRanges.Add(new StyledRange(new TextRange(insertPos+instruction.Range.StartColumn-1,
                                                            insertPos+instruction.Range.EndColumn-1),
                                              RangeType.MultiMeasuredSegment));
          insertionRanges.Add(new StyledRange(new TextRange(insertPos+instruction.Range.StartColumn-1,
                                                            insertPos+instruction.Range.EndColumn-1),
                                              RangeType.MultiMeasuredSegmentUnderline));
          // The total inserted length is needed so the IL goes after the copy and so the existing
          // ranges can be shifted.
          insertionAmount += textToInsert.Length;
        }

        // Note: Measured instructions need to be inserted first (to keep positions aligned on the line). 
        if (instruction.MeasureNode.IsValid)
        {
          // Timing goes to the measured row: the source line, or on a line of several ranges the
          // copy that holds this range. The IL lines inserted below it carry -1 and no timing.
          lines[lineOffset-1] = new LineInfo(instruction.Range.StartLine, instruction.MeasureNode.Calls, instruction.MeasureNode.TotalTime);
        }
        
        // Insert interweaved IL instructions.
        if (showIl)
        {
          int ilPos = insertPos + insertionAmount; // position after source code (and any multi-range lines). 
          // Joined with newlines plus a trailing newline, so each IL instruction occupies its own
          // line and matches one placeholder line.
          string ilToInsert = string.Join(Environment.NewLine, instruction.LineInstructions.Select(e => e.InstructionText))
                              +Environment.NewLine; 
          sourceCodeBuilder.Insert(ilPos, ilToInsert);
          
          // Insert 'empty' line info attached to IL definitions. 
          foreach (var unused in instruction.LineInstructions)
            lines.Insert(lineOffset, new LineInfo(-1, 0,0));
          
          // The range excludes the trailing newline, so the IL highlight stays off the following
          // source line.
          insertionRanges.Add(new StyledRange(new TextRange(ilPos, ilPos + ilToInsert.Length - Environment.NewLine.Length), RangeType.Il));
          insertionAmount += ilToInsert.Length;
        }

        // Adjust styled ranges after insertion offset. 
        foreach (StyledRange range in rangeStyles)
        {
          // Ranges that end before the insertion point keep their offsets. A range that spans the
          // point grows to cover the inserted text. Ranges after it move right by the inserted
          // amount.
          if (range.Range.IsLeftTo(insertPos)) // insert after range
            continue;

          if (range.Range.StartOffset < insertPos && // insert in middle of a range
              range.Range.EndOffset > insertPos)
          {
            range.Range = range.Range.ExtendRight(insertionAmount);
          }
          else // insert before range
          {
            range.Range = range.Range.Shift(insertionAmount); 
          }
        }

        // Actually add the ranges. 
        rangeStyles.AddRange(insertionRanges); 
      }
      
      if (functionLineStart == null && instructions.Count > 0)
        functionLineStart = instructions[0].Range.StartLine;

      // Keys are the displayed 1-based line numbers after every insertion. They are not the
      // original source line numbers.
      var linesInfo = lines.Select((line, index) => (index, line)).ToDictionary(e => e.index+1, e => e.line);
      return new SourceViewData
             {
               SourceCode = sourceCodeBuilder.ToString(),
               RangeStyles = rangeStyles,
               IlRanges = rangeStyles.Where(range => range.Type == RangeType.Il || range.Type == RangeType.MultiMeasuredLine)
                           .Select(range => range.Range).ToArray(),
               LinesInfo = linesInfo,
               HasInjectInfo = hasInjectInfo,
               SelectedFunctionLineStart = functionLineStart,
               IntegralData = MeasureInstructions.ComputeIntegralTimingsAndFormatting(fileRanges.Select(range => range.MeasureInfo))
             };
    }
    
    /// <summary>
    /// Turns 1-based line and column positions into absolute text offsets. A column below 1 counts
    /// as the start of the line. A zero-width result is widened to the end of the end line.
    /// </summary>
    static TextRange ConvertRange(ISourceCodeRange sourceCodeRange, Dictionary<int, TextRange> lineOffsets)
    {
      TextRange startLineOffset;
      TextRange endLineOffset;
      if (!lineOffsets.TryGetValue(sourceCodeRange.StartLine, out startLineOffset) ||
          !lineOffsets.TryGetValue(sourceCodeRange.EndLine, out endLineOffset))
        return TextRange.InvalidRange;

      // For example, line 2 starting at offset 4 with column 3 gives offset 6.
      int startOffset = startLineOffset.StartOffset + Math.Max(0, sourceCodeRange.StartColumn - 1);
      int endOffset = endLineOffset.StartOffset + Math.Max(0, sourceCodeRange.EndColumn - 1);
      if (startOffset == endOffset)
        endOffset = endLineOffset.EndOffset;

      return new TextRange(startOffset, endOffset);
    }
    
    /// <summary>
    /// Yields the 1-based line number, the start offset and the end offset without the line break.
    /// For "ab\r\ncd" it yields (1,0,2) and (2,4,6).
    /// </summary>
    static IEnumerable<(int, int, int)> GetAllLineOffsets(string inputString)
    {
      int startOffset = 0;
      int endOffset;
      using (var stringReader = new System.IO.StringReader(inputString))
      {
        int index = 1;
        string item;
        while ((item = stringReader.ReadLine()) != null)
        {
          endOffset = startOffset + item.Length;
          yield return (index++, startOffset, endOffset);

          // The break length is measured in the raw text because ReadLine drops the break. "\r\n"
          // counts 2, and a lone "\r" or "\n" counts 1.
          int lineBreakLength = 0;
          if (endOffset < inputString.Length)
          {
            char lineBreak = inputString[endOffset];
            if (lineBreak == '\n')
              lineBreakLength = 1;
            else if (lineBreak == '\r')
              lineBreakLength = endOffset + 1 < inputString.Length && inputString[endOffset + 1] == '\n' ? 2 : 1;
          }

          startOffset = endOffset + lineBreakLength; // jump over the line break
        }
      }
    }
  }
  
  public enum RangeType {
    Keyword,
    Literal,
    Comment,
    Preprocessor,
    Il,
    SelectedMethod,
    MultiMeasuredLine,
    MultiMeasuredSegment,
    MultiMeasuredSegmentUnderline
  }
}
