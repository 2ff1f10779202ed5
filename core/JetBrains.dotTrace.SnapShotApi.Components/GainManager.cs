using System.Collections.Generic;
using JetBrains.Application.Parts;
using JetBrains.Common.Util.Metadata;
using JetBrains.DataFlow;

namespace JetBrains.dotTrace.SnapShotApi.Components
{
  /// <summary>
  /// The time adjustments the user made, by function: the share of its own time (not its callees')
  /// that each function keeps. The views are made again when they change.
  /// </summary>
  [SnapshotComponent("", Instantiation.DemandAnyThreadSafe)]
  public class GainManager
  {
    public Dictionary<FunctionId, double> Gains { get; } = new Dictionary<FunctionId, double>();

    public Signal<GainManager> Changed { get; } = new Signal<GainManager>();

    public void SetGain(FunctionId function, double gain)
    {
      Gains[function] = gain;
      Changed.Fire(this);
    }

    public void RemoveAllGains()
    {
      Gains.Clear();
      Changed.Fire(this);
    }
  }
}
