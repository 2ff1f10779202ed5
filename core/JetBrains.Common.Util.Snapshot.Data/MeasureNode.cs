namespace JetBrains.Common.Util.Snapshot.Data
{
  /// <summary>
  /// The time and call count measured for one range of code; a node without the valid flag was not
  /// measured.
  /// </summary>
  public struct MeasureNode
  {
    public const ushort ValidFlag = 1;

    public MeasureNode(long totalTime, long calls, ushort flags)
    {
      TotalTime = totalTime;
      Calls = calls;
      Flags = flags;
    }

    public long TotalTime { get; }
    public long Calls { get; }
    public ushort Flags { get; }
    public bool IsValid => (Flags & ValidFlag) != 0;
  }
}
