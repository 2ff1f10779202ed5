using System.Collections.Generic;
using JetBrains.Application.Parts;
using JetBrains.Common.Util.Metadata;

namespace JetBrains.dotTrace.SnapShotApi.Components
{
  /// <summary>
  /// The time adjustments the user made, by function.
  /// </summary>
  [SnapshotComponent("", Instantiation.DemandAnyThreadSafe)]
  public class GainManager
  {
    public Dictionary<FunctionId, double> Gains { get; } = new Dictionary<FunctionId, double>();

    public void RemoveAllGains() => Gains.Clear();
  }
}
