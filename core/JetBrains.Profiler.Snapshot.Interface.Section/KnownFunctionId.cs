using JetBrains.Common.Util.Metadata;

namespace JetBrains.Profiler.Snapshot.Interface.Section
{
  public static class KnownFunctionId
  {
    /// <summary>
    /// The root above the snapshot's roots.
    /// </summary>
    public static readonly FunctionId RootId = FunctionId.Create(0);

    public static readonly FunctionId Invalid = FunctionId.Create(uint.MaxValue);
  }
}
