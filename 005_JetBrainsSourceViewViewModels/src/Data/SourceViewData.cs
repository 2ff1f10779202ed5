/*
 * Carries the inputs of a source view as init-only properties, plus two records: overall maximum
 * calls with total time, and call and time figures keyed by an int. LinesInfo may be null.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using JetBrains.Util;

namespace JetBrains.SourceView.ViewModels.Data;

public class SourceViewData
{
  public string SourceCode { get; init; }
  public IEnumerable<StyledRange> RangeStyles { get; init; }
  public IEnumerable<TextRange> IlRanges { get; init; }
  public int? SelectedFunctionLineStart { get; init; }
  public bool HasInjectInfo { get; init; }
  public IntegralTimingsAndFormatting IntegralData { get; init; }
  [CanBeNull] public Dictionary<int, LineInfo> LinesInfo { get; init; }
}

public record IntegralTimingsAndFormatting(long MaxCalls, long TotalFunctionTime);

public record LineInfo(int RealLineNumber, long Calls = 0, long TotalTime = 0);
