namespace JetBrains.dotTrace.Snapshot.Performance.Section
{
  /// <summary>
  /// A call tree node as stored: its parent's index (-1 for a root), name, time and call count.
  /// </summary>
  public sealed class CallTreeRecord
  {
    public CallTreeRecord(int parent, string name, long timeMicroseconds, int calls)
    {
      Parent = parent;
      Name = name;
      TimeMicroseconds = timeMicroseconds;
      Calls = calls;
    }

    public int Parent { get; }
    public string Name { get; }
    public long TimeMicroseconds { get; }
    public int Calls { get; }
  }
}
