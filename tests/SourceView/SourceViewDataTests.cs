/*
 * Checks how SourceViewDataProvider lays out a source file with measured ranges. It covers the
 * text built, the style ranges, the per-row LineInfo entries and the summed timing. Show wraps
 * text and ranges in a SourceCodeFile, always attaches the same two IL instructions, and asks for
 * IL rows when showIl is true. Styled reads back, in offset order, the text covered by the ranges
 * of one style type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Common.Util.Snapshot.Data;
using JetBrains.Lifetimes;
using JetBrains.SourceView.SourceServices.Interface;
using JetBrains.SourceView.SourceServices.Interface.TextEditor;
using JetBrains.SourceView.ViewModels.Data;
using JetBrains.Util;
using Xunit;

namespace Tests.SourceView
{
  public class SourceViewDataTests
  {
    private const string Text = "class C\n{\n  void M() { a(); b(); }\n  int N() { return 1; }\n}";

    /// <summary>
    /// A range on one line. Calls and time go into a MeasureNode marked valid, which takes time
    /// before calls.
    /// </summary>
    private static IMeasureRange Measured(int line, int startColumn, int endColumn, int offset, int endOffset, long calls, long time) =>
      new MeasureRange(new SourceCodeRange(line, startColumn, line, endColumn, offset, endOffset), new MeasureNode(time, calls, MeasureNode.ValidFlag));

    private static SourceViewData Show(string text, bool showIl, params IMeasureRange[] ranges)
    {
      var file = new SourceCodeFile(FileSystemPath.Parse("/src/C.cs"), FileSystemPath.Parse("/nowhere/C.cs"), text, ranges);
      // The IL offsets 0 and 5 fall inside the offset spans the tests give their ranges, so the
      // tests expect each instruction under the segment that covers it.
      var il = new List<IMethodIlInstruction> { new MethodIlInstruction(0, "IL_0000: call a"), new MethodIlInstruction(5, "IL_0005: call b") };
      return new SourceViewDataProvider(Lifetime.Eternal, new SourceService()).GetSourceViewData(file, il, new FunctionSignatureInfo("M"), showIl);
    }

    private static string Styled(SourceViewData data, string text, RangeType type) =>
      string.Join("|", data.RangeStyles.Where(r => r.Type == type).OrderBy(r => r.Range.StartOffset).Select(r => text.Substring(r.Range.StartOffset, r.Range.Length)));

    [Fact]
    public void TheSourcePageShowsIlUnderTheMeasuredLineWithItsTimingAndStyles()
    {
      var data = Show(Text, true, Measured(3, 14, 18, 0, 5, 2, 30), Measured(3, 19, 23, 5, 8, 2, 10));

      Assert.Equal(new[] { "class C", "{", "  void M() { a(); b(); }", "  void M() { a(); b(); }", "IL_0000: call a",
        "  void M() { a(); b(); }", "IL_0005: call b", "  int N() { return 1; }", "}" }, data.SourceCode.Split(new[] { Environment.NewLine, "\n" }, 0));
      Assert.Equal("class|void|int|return", Styled(data, data.SourceCode, RangeType.Keyword));
      Assert.Equal("a();|b();", Styled(data, data.SourceCode, RangeType.MultiMeasuredSegment));
      Assert.Equal("IL_0000: call a|IL_0005: call b", Styled(data, data.SourceCode, RangeType.Il));
      Assert.Equal(3, data.SelectedFunctionLineStart);
      Assert.True(data.HasInjectInfo);
      // Times add up, 30 + 10 = 40, while the call count stays at 2.
      Assert.Equal(new IntegralTimingsAndFormatting(2, 40), data.IntegralData);
      // Each measured segment's row carries the real line number and its timing; IL rows carry -1.
      Assert.Equal(new LineInfo(3), data.LinesInfo[3]);
      Assert.Equal(new LineInfo(3, 2, 30), data.LinesInfo[4]);
      Assert.Equal(new LineInfo(-1), data.LinesInfo[5]);
      Assert.Equal(new LineInfo(3, 2, 10), data.LinesInfo[6]);
      Assert.Equal(new LineInfo(4), data.LinesInfo[8]);
    }

    [Fact]
    public void AMeasuredLineKeepsItsOwnNumber()
    {
      var data = Show(Text, false, Measured(4, 3, 24, 0, 8, 1, 7));

      Assert.Equal(Text, data.SourceCode);
      Assert.Equal(new LineInfo(4, 1, 7), data.LinesInfo[4]);
      Assert.Equal(new LineInfo(3), data.LinesInfo[3]);
    }

    [Fact]
    public void ARangeOnTheLastLineIsShown()
    {
      var data = Show(Text, true, Measured(5, 1, 2, 0, 8, 1, 7));

      // Replace normalizes Environment.NewLine so the comparison holds on any platform.
      Assert.Equal(Text + "\n" + "IL_0000: call a\nIL_0005: call b\n", data.SourceCode.Replace(Environment.NewLine, "\n"));
      Assert.Equal(new LineInfo(5, 1, 7), data.LinesInfo[5]);
      Assert.Equal(new LineInfo(-1), data.LinesInfo[6]);
    }
  }
}
