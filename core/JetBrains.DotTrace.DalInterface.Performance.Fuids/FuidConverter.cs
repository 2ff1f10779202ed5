using JetBrains.Common.Util.Metadata;

namespace JetBrains.DotTrace.DalInterface.Performance.Fuids
{
  public static class FuidConverter
  {
    /// <summary>
    /// The snapshot stores the ids it shows, so both are the same.
    /// </summary>
    public static FunctionId ToDotTraceFid(FunctionId id) => id;
  }
}
