using JetBrains.Common.Util.Metadata;
using JetBrains.dotTrace.Snapshot.Performance.Section;

namespace JetBrains.DotTrace.DalInterface.Performance.CallTree
{
  /// <summary>
  /// A stored call tree node, where it is and where its parent is (its left offset).
  /// </summary>
  public sealed class CallTreeSectionNode
  {
    public CallTreeSectionNode(CallTreeSectionOffset offset, CallTreeSectionOffset leftOffset, FunctionId functionId, CallTreeRecord record)
    {
      Offset = offset;
      LeftOffset = leftOffset;
      FunctionId = functionId;
      Record = record;
    }

    public CallTreeSectionOffset Offset { get; }
    public CallTreeSectionOffset LeftOffset { get; }
    public FunctionId FunctionId { get; }
    public CallTreeRecord Record { get; }
  }
}
