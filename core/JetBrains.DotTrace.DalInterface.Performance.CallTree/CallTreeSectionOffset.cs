using System;

namespace JetBrains.DotTrace.DalInterface.Performance.CallTree
{
  /// <summary>
  /// Where a call tree node is stored: its index in the call tree section of the given number.
  /// </summary>
  public struct CallTreeSectionOffset : IComparable<CallTreeSectionOffset>
  {
    private CallTreeSectionOffset(long offset, int section)
    {
      Offset = offset;
      Section = section;
    }

    public long Offset { get; }
    public int Section { get; }

    public static CallTreeSectionOffset Construct(long offset, int section) => new CallTreeSectionOffset(offset, section);

    public int CompareTo(CallTreeSectionOffset other) => Section != other.Section ? Section.CompareTo(other.Section) : Offset.CompareTo(other.Offset);

    public override string ToString() => Offset.ToString("X16");
  }
}
