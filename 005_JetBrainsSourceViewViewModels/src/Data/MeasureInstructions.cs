/*
 * Pairs profiler measure ranges with the IL instructions whose offsets fall inside them, sorts the
 * pairs by source position, and collapses pairs that describe the same source text.
 * ConstructMeasureInstructions runs three steps in a fixed order: build and sort the pairs, merge
 * exact duplicates, then merge pairs the line comparer treats as equal. Both merges compare only
 * neighbouring entries, so they depend on the comparer sort done while building.
 * ComputeIntegralTimingsAndFormatting separately reduces measure nodes to a maximum call count and
 * a total time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using JetBrains.Common.Util.Snapshot.Data;
using JetBrains.SourceView.SourceServices.Interface;
using JetBrains.Util;

namespace JetBrains.SourceView.ViewModels.Data;

public static class MeasureInstructions
{
  [NotNull]
  public static List<Range2MeasureInstructionPair> ConstructMeasureInstructions
  (
    [NotNull][ItemNotNull] IEnumerable<IMeasureRange> ranges,
    [NotNull][ItemNotNull] IList<IMethodIlInstruction> methodInstructions,
    out bool hasValidRange
  )
  {
    var measureInstructionRanges = ConstructMeasureInstructionRangesPairs(ranges, methodInstructions, out hasValidRange);
    // The duplicate merge runs first, so exact duplicates with equal call counts keep a single
    // time value instead of having their times summed by the next step.
    MergeDuplicateRanges(measureInstructionRanges);
    MergeSameSourceCodeRangesWithDifferentOffsets(measureInstructionRanges);

    return measureInstructionRanges;
  }

  /// <summary>
  /// Folds a pair into its predecessor when LinePairComparer returns 0, adding times and calls,
  /// keeping only flag bits set in both, and appending the instructions. Example: times 10 and 4
  /// with calls 2 and 1 give one node with time 14 and 3 calls.
  /// </summary>
  private static void MergeSameSourceCodeRangesWithDifferentOffsets
  (
    [NotNull][ItemNotNull] List<Range2MeasureInstructionPair> measureInstructionRanges
  )
  {
    for (var index = 1; index < measureInstructionRanges.Count; index++)
    {
      var cmp = LinePairComparer(measureInstructionRanges[index - 1], measureInstructionRanges[index]);
      if (cmp != 0)
        continue;

      var previousNode = measureInstructionRanges[index - 1].MeasureNode;
      var measureNode =
        new MeasureNode(previousNode.TotalTime + measureInstructionRanges[index].MeasureNode.TotalTime, previousNode.Calls + measureInstructionRanges[index].MeasureNode.Calls,
          (ushort)(previousNode.Flags & measureInstructionRanges[index].MeasureNode.Flags));
      measureInstructionRanges[index - 1].LineInstructions.AddRange(measureInstructionRanges[index].LineInstructions);
      measureInstructionRanges[index - 1] = new Range2MeasureInstructionPair(measureInstructionRanges[index - 1].Range, measureNode, measureInstructionRanges[index - 1].LineInstructions);
      measureInstructionRanges.RemoveAt(index);
      // Stepping the index back re-compares the merged entry with the next one, so a run of three
      // equal entries collapses into one.
      index--;
    }
  }

  /// <summary>
  /// Sorts ranges by IL offset and walks the instructions once with a shared index, so
  /// methodInstructions must be in ascending offset order. An instruction before the current
  /// range's start is skipped and never reconsidered for a later range.
  /// </summary>
  [NotNull]
  [ItemNotNull]
  private static List<Range2MeasureInstructionPair> ConstructMeasureInstructionRangesPairs
  (
    [NotNull][ItemNotNull] IEnumerable<IMeasureRange> measureRanges,
    [NotNull][ItemNotNull] IList<IMethodIlInstruction> methodInstructions,
    out bool hasValidRange
  )
  {
    hasValidRange = false;
    var measureInstructionRanges = new List<Range2MeasureInstructionPair>();
    var instructionIndex = 0;
    var instructionsInRange = new List<IMethodIlInstruction>();
    var sortedMeasureRanges = measureRanges.ToList();

    sortedMeasureRanges.Sort(
      (x, y) => x.Range.Offset > y.Range.Offset ? 1 : x.Range.Offset < y.Range.Offset ? -1 : 0);
    foreach (var measureRange in sortedMeasureRanges)
    {
      if (measureRange.MeasureInfo.IsValid)
        hasValidRange = true;

      // An invalid source range gets no pair, so instructionsInRange still points at the last
      // valid range's list and its instructions land there, or in a list owned by no pair if no
      // valid range came first.
      if (measureRange.Range.IsValid)
      {
        instructionsInRange = new List<IMethodIlInstruction>();
        measureInstructionRanges.Add(new Range2MeasureInstructionPair(measureRange.Range, measureRange.MeasureInfo, instructionsInRange));
      }

      while (instructionIndex < methodInstructions.Count)
      {
        if (methodInstructions[instructionIndex].Offset < measureRange.Range.Offset)
        {
          instructionIndex++;
          continue;
        }

        if (methodInstructions[instructionIndex].Offset >= measureRange.Range.EndOffset)
          break;

        instructionsInRange.Add(methodInstructions[instructionIndex]);
        instructionIndex++;
      }
    }

    // Orders by start line ascending, then end line descending so the wider range on a line comes
    // first, then start column ascending.
    measureInstructionRanges.Sort(LinePairComparer);

    // The sort puts equal start lines next to each other, so every pair in a group of two or more
    // gets IsMultiRangeLine.
    Range2MeasureInstructionPair prevRecord = null;
    foreach (var record in measureInstructionRanges)
    {
      if (prevRecord != null && prevRecord.Range.StartLine == record.Range.StartLine)
        prevRecord.IsMultiRangeLine = record.IsMultiRangeLine = true;
      prevRecord = record;
    }

    return measureInstructionRanges;
  }

  /// <summary>
  /// Returns 0 when start line, end line and start column match, even if the end columns differ;
  /// that zero is what triggers the merge in MergeSameSourceCodeRangesWithDifferentOffsets.
  /// </summary>
  private static int LinePairComparer
    ([NotNull] Range2MeasureInstructionPair x, [NotNull] Range2MeasureInstructionPair y)
  {
    if (x.Range.StartLine != y.Range.StartLine)
      return x.Range.StartLine > y.Range.StartLine ? 1 : -1;

    if (x.Range.EndLine != y.Range.EndLine)
      return x.Range.EndLine < y.Range.EndLine ? 1 : -1;

    if (x.Range.StartColumn == y.Range.StartColumn)
      return 0;

    return x.Range.StartColumn > y.Range.StartColumn ? 1 : -1;
  }

  /// <summary>
  /// Collapses neighbouring pairs with Equal ranges and matching call counts: calls are summed,
  /// flags keep common bits, instructions are appended, and TotalTime stays the left entry's.
  /// Example: 3 calls each with times 7 and 9 become 6 calls with time 7.
  /// </summary>
  private static void MergeDuplicateRanges([NotNull][ItemNotNull] List<Range2MeasureInstructionPair> measureInstructionRanges)
  {
    for (var index = 1; index < measureInstructionRanges.Count; index++)
    {
      var leftRange = measureInstructionRanges[index - 1];
      var rightRange = measureInstructionRanges[index];
      if (leftRange.Range.Equals(rightRange.Range) && leftRange.MeasureNode.Calls == rightRange.MeasureNode.Calls)
      {
        var leftNode = leftRange.MeasureNode;
        var measureNode = new MeasureNode(leftNode.TotalTime, leftNode.Calls + rightRange.MeasureNode.Calls,
          (ushort)(leftNode.Flags & rightRange.MeasureNode.Flags));
        leftRange.LineInstructions.AddRange(rightRange.LineInstructions);
        measureInstructionRanges[index - 1] = new Range2MeasureInstructionPair(leftRange.Range, measureNode, leftRange.LineInstructions);
        measureInstructionRanges.RemoveAt(index);
        index--;
      }
    }
  }

  /// <summary>
  /// Counts only valid nodes. Positive and non-positive times are summed apart and the larger
  /// magnitude is the total, while calls use absolute values. Example: times 5, 2, -8 give 7 and
  /// -8, so the total is 8; calls 3 and -4 give 4.
  /// </summary>
  [Pure]
  [NotNull]
  public static IntegralTimingsAndFormatting ComputeIntegralTimingsAndFormatting
    ([NotNull][ItemNotNull] IEnumerable<MeasureNode> measureInfo)
  {
    long totalNegativeTime = 0, totalPositiveTime = 0, maxCalls = 0;
    foreach (var measureNode in measureInfo)
    {
      if (measureNode.IsValid)
      {
        var time = measureNode.TotalTime;
        if (time > 0)
          totalPositiveTime += time;
        else
          totalNegativeTime += time;

        var calls = measureNode.Calls >= 0 ? measureNode.Calls : -measureNode.Calls;
        maxCalls = Math.Max(maxCalls, calls);
      }
    }

    return new IntegralTimingsAndFormatting(
      maxCalls,
      Math.Max(totalPositiveTime, -totalNegativeTime)
    );
  }
}
