/*
 * Holds one source range with its measure node and its IL instructions. The constructor rejects a
 * null range or list. The list is kept by reference, so the MeasureInstructions merges append to
 * it in place. IsMultiRangeLine can be set only inside the assembly.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using JetBrains.Common.Util.Snapshot.Data;
using JetBrains.SourceView.SourceServices.Interface;

namespace JetBrains.SourceView.ViewModels.Data;

public class Range2MeasureInstructionPair
{
  public Range2MeasureInstructionPair
  (
    [NotNull] ISourceCodeRange range,
    MeasureNode measureNode,
    [NotNull][ItemNotNull] IList<IMethodIlInstruction> lineInstructions
  )
  {
    if (range == null)
      throw new ArgumentNullException(nameof(range));
    if (lineInstructions == null)
      throw new ArgumentNullException(nameof(lineInstructions));
    Range = range;
    MeasureNode = measureNode;
    LineInstructions = lineInstructions;
  }

  [NotNull]
  public ISourceCodeRange Range { get; }

  public bool IsMultiRangeLine { get; internal set; }

  public MeasureNode MeasureNode { get; }

  [NotNull]
  public IList<IMethodIlInstruction> LineInstructions { get; }
}
